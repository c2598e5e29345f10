/*
 * Runs a clickable character that opens a speech bubble with paged text once the AR target is
 * tracked. Update splits the static text into 10-character lines through TextLengthCheck and
 * SplitText. The lines are grouped five per page into total, total2 and total3, and text is then
 * cleared so the split runs once. While CsOwl.TargetCheck, which CsTarget sets, is true, a Fire1
 * click casts a ray. The OWL tag opens or closes the bubble by spawning or destroying copies of
 * the TextBox, Dialogue and Page templates, and the DIALOGUE tag steps through the pages.
 */
using UnityEngine;
//2014.02.26
//오우루 캐릭터 말풍선
public class CsOwl : MonoBehaviour {
    private AndroidJavaObject androidJavaObject;

    //Dialogue 말풍선
    public Transform Dialogue;
    /// <summary>
    /// Scene marker found by name in Start; spawned bubble copies take its position and rotation.
    /// </summary>
    private Transform DIaloguePosition;
    /// <summary>
    /// The Dialogue copy now on screen; it is destroyed when the bubble closes.
    /// </summary>
    private GameObject Dfire;

    //TextBox 말풍선 글
    public Transform TextBox;
    /// <summary>
    /// Page texts, each holding up to five 10-character lines joined by line breaks. SplitText
    /// appends to them and this class never resets them, so a second long text adds its lines after
    /// the first.
    /// </summary>
    public static string total = "";
    public static string total2 = "";
    public static string total3 = "";
    private Transform TextBoxPosition;
    private GameObject Tfire;

    //Mouse 버튼
    public Transform Mouse1;
    public Transform Mouse2;
    private Transform MousePosition;
    private GameObject Mfire;

    //페이지 넘버
    public Transform Page;
    private Transform PagePosition;
    private GameObject Pfire;

    //보여질 텍스트 설정
    public static string text = "동해물과 백두산이 마르고 닳도록 하느님이 보우하사 우리나라 만세 무궁화 삼천리 화려강산 대한사람 대한으로 길이 보전하세";
    /// <summary>
    /// The same chunks joined without line breaks.
    /// </summary>
    public static string TotalText = "";

    /// <summary>
    /// True once a long text has been split. PushFire1 and hitDialogue then show the page strings
    /// instead of text.
    /// </summary>
    private bool TextLength = false;
    /// <summary>
    /// Whether the bubble is open; PushFire1 toggles it.
    /// </summary>
    private bool OwlMotion = false;
    public static bool TargetCheck = false; // 뜻 : 타겟이 잡혔는가?? / 최종적으로 타겟 잡히면 Owl말이 나오고 아니면 기본 텍스쳐가나옵니다.
    /// <summary>
    /// Page count chosen by SplitText: 1 for up to 50 characters, 2 for up to 100, 3 for up to 150.
    /// PageText also prints it as the total.
    /// </summary>
    public static int TextMode;

    /// <summary>
    /// Number of 10-character chunks, rounded up.
    /// </summary>
    private int TextSize;
    /// <summary>
    /// Zero-based page now shown; hitDialogue advances it and wraps it around.
    /// </summary>
    private int ModeCount = 0;

    /// <summary>
    /// SplitText reallocates this on each loop pass, so after a split it holds only the last chunk.
    /// </summary>
    public static string[] arrText;

    private int pagecount;
	// Use this for initialization
    void Start()
    {
       
        if (Application.platform == RuntimePlatform.Android)
        {
           
            // Unity's UnityPlayer class exposes the running Android activity as its static
            // currentActivity field. On other platforms androidJavaObject stays null.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidJavaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }

        //생성되는 오브젝트의 위치를 정하기 위해 BoxPosition의 위치를 찾는 코드 
        TextBoxPosition = GameObject.Find("TextBoxPosition").transform;
        // GameObject.Find returns only active objects with that exact name; if one is missing,
        // .transform on null throws and Start stops there.
        DIaloguePosition = GameObject.Find("DIaloguePosition").transform;
        PagePosition = GameObject.Find("PagePosition").transform;
	}
	void Update() {
        #region 텍스트 Length를 체크
        // Splitting only happens while text is longer than 10 characters; SplitText empties text, so
        // the split runs once per new text.
        if (text.Length > 10)
        {
            TextLengthCheck();
        }
        #endregion


        #region 오우루 캐릭터 클릭 이벤트 발생시 작동

            // 클릭 이벤트 발생 시
        if (CsOwl.TargetCheck == true)
        {
            // Clicks count only while the target is tracked.
            if (Input.GetButtonDown("Fire1"))
            {
                // 이벤트 처리
                PushFire1();
            }
        }
        #endregion
	}


    #region 텍스트 Length를 체크
    /// <summary>
    /// From Update this is reached only with more than 10 characters, so it goes straight to
    /// SplitText.
    /// </summary>
    private void TextLengthCheck()
    {
        if (text.Length <= 10)
        {
            TextLength = false;
        }
        else if (text.Length > 10)
        {
            SplitText();
        }
    }
    #endregion 텍스트 Length를 체크


    #region 오우루 캐릭터 클릭 이벤트 발생시 작동
    /// <summary>
    /// Casts a ray from the main camera through the cursor; the hit's tag decides between paging
    /// the bubble and opening or closing it.
    /// </summary>
    private void PushFire1()
    {
        //오우루 만지면 작동
        RaycastHit hit;
        // 히트된 ray 정보 생성
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            if (hit.transform.tag == "DIALOGUE")
            {
                hitDialogue();
            }
            if (hit.transform.tag == "OWL")
            {
                print("tester!!!!!!!!!!!!!!!1");
               
                    // The text goes into the TextBox template before the template is instantiated
                    // below, so the new copy starts with it. A text of 10 characters or fewer is
                    // shown as it is; otherwise the first page is shown.
                    if (TextLength != true) //10글자 미만이라면
                    {
                        TextBox.GetComponent<TextMesh>().text = text;
                    }
                    else
                    {
                        TextBox.GetComponent<TextMesh>().text = total;
                    }
                
                
                // Opening: switch to owl1, spawn the text and the bubble at their markers, show
                // page 1, and reset ModeCount so paging starts at the first page.
                if (OwlMotion == false)
                {
                    transform.GetComponent<Renderer>().material.mainTexture = Resources.Load("owl1") as Texture2D;
                    Tfire = Instantiate(TextBox, TextBoxPosition.position, TextBoxPosition.rotation).gameObject;
                    Dfire = Instantiate(Dialogue, DIaloguePosition.position, DIaloguePosition.rotation).gameObject;
                    PageText(1);
                    ModeCount = 0;
                    OwlMotion = true;
                }
                else
                {
                    // Closing: switch to owl2 and destroy the text, bubble and page copies.
                    transform.GetComponent<Renderer>().material.mainTexture = Resources.Load("owl2") as Texture2D;
                    Destroy(Tfire);
                    Destroy(Dfire);
                    Destroy(Pfire);
                    OwlMotion = false;
                    
                }
            }
        }
    }
    #endregion


    #region 텍스트 Length를 체크
    private void SplitText()
    {
       
            bool hasRemainder = false; //나머지가 나오는지 체크
            TextLength = true;

            #region 글자수별로 제한을 둬서 총 3가지 TextMode로 분류
            // (L / 10) * 10 - L is 0 when L divides by 10 and negative otherwise, so TextSize is L
            // / 10 rounded up. Example: 64 characters give 60 - 64 = -4, so TextSize is 7 with a
            // remainder.
            if ((((text.Length / 10) * 10) - text.Length) >= 0)
            {
                TextSize = text.Length / 10;
                hasRemainder = false;
            }
            else if ((((text.Length / 10) * 10) - text.Length) < 0)
            {
                TextSize = text.Length / 10 + 1;
                hasRemainder = true;
            }
            for (int i = 0; i < TextSize; i++)
            {
                // The band depends only on text.Length, so every chunk of one text lands in the
                // same mode. Texts over 150 characters match no band, and nothing is stored for
                // them.
                if (text.Length <= 50)
                {
                    TextMode = 1;
                    arrText = new string[5];
                    if (hasRemainder == true && i == TextSize - 1)
                    {
                        // The last chunk takes the leftover characters. When L divides by 10, it
                        // goes to the else branch as a full 10.
                        arrText[i] = text.Substring(i * 10, text.Length - (i * 10));
                        total += arrText[i] + "\n";
                        TotalText += arrText[i];
                    }
                    else
                    {
                        arrText[i] = text.Substring(i * 10, 10);
                        total += arrText[i] + "\n";
                        TotalText += arrText[i];
                    }
                }
                else if (text.Length > 50 && text.Length <= 100)
                {
                    TextMode = 2;
                    arrText = new string[10];
                    // Example for 64 characters: chunks 0 to 4 go to total, chunk 5 goes to
                    // total2, and the final 4-character chunk from index 60 also goes to total2.
                    if (hasRemainder == true && i == TextSize - 1)
                    {
                        arrText[i] = text.Substring(i * 10, text.Length - (i * 10));
                        total2 += arrText[i] + "\n";
                        TotalText += arrText[i];
                    }
                    else
                    {
                        if (i < 5)
                        {
                            arrText[i] = text.Substring(i * 10, 10);
                            total += arrText[i] + "\n";
                            TotalText += arrText[i];
                        }
                        else if (i >= 5 && i < 10)
                        {
                            arrText[i] = text.Substring(i * 10, 10);
                            total2 += arrText[i] + "\n";
                            TotalText += arrText[i];
                        }
                    }
                }
                else if (text.Length > 100 && text.Length <= 150)
                {
                    TextMode = 3;
                    arrText = new string[15];
                    if (hasRemainder == true && i == TextSize - 1)
                    {
                        arrText[i] = text.Substring(i * 10, text.Length - (i * 10));
                        total3 += arrText[i] + "\n";
                        TotalText += arrText[i];
                    }
                    else
                    {
                        if (i < 5)
                        {
                            arrText[i] = text.Substring(i * 10, 10);
                            total += arrText[i] + "\n";
                            TotalText += arrText[i];
                        }
                        else if (i >= 5 && i < 10)
                        {
                            arrText[i] = text.Substring(i * 10, 10);
                            total2 += arrText[i] + "\n";
                            TotalText += arrText[i];
                        }
                        else if (i >= 10 && i < 15)
                        {
                            arrText[i] = text.Substring(i * 10, 10);
                            total3 += arrText[i] + "\n";
                            TotalText += arrText[i];
                        }
                    }
                }
            }
            #endregion

        // Clearing text stops Update from calling SplitText again on the next frame.
        text = "";
    }
    #endregion 텍스트 Length를 체크

    #region 말풍선을 클릭하면 작동
    /// <summary>
    /// Moves to the next page and wraps back to page 1. With TextMode 1 there is one page, so a
    /// click changes nothing.
    /// </summary>
    private void hitDialogue()
    {
        if (TextLength != true) //10글자 미만이라면
        {

            TextBox.GetComponent<TextMesh>().text = text;

        }
        else
        {
            if (TextMode == 2)
            {
                if (ModeCount == 0)
                {
                  
                    // Order matters: the old page label is removed and the new one spawned, the
                    // template text is changed, and DestroyFire then replaces the visible text
                    // copy so the change shows.
                    Destroy(Pfire);
                    PageText(2);
                    TextBox.GetComponent<TextMesh>().text = total2;
                    DestroyFire();
                    
                    ModeCount = 1;
                }
                else if (ModeCount == 1)
                {

                    Destroy(Pfire);
                    PageText(1);
                    TextBox.GetComponent<TextMesh>().text = total;
                    DestroyFire();
                    
                    ModeCount = 0;
                }
            }
            else if (TextMode == 3)
            {
                // Three pages cycle 0, 1, 2 and back to 0, showing total2, total3 and total in
                // turn.
                if (ModeCount == 0)
                {

                    Destroy(Pfire);
                    PageText(2);
                    TextBox.GetComponent<TextMesh>().text = total2;
                    DestroyFire();
                    
                    ModeCount = 1;
                }
                else if (ModeCount == 1)
                {

                    Destroy(Pfire);
                    PageText(3);
                    TextBox.GetComponent<TextMesh>().text = total3;
                    DestroyFire();
                    
                    ModeCount = 2;
                }
                else if (ModeCount == 2)
                {

                    Destroy(Pfire);
                    PageText(1);
                    TextBox.GetComponent<TextMesh>().text = total;
                    DestroyFire();
                    
                    ModeCount = 0;
                }
            }
        }
    }
    #endregion 말풍선을 클릭하면 작동

    #region 파이어 삭제
    /// <summary>
    /// Text is set on the TextBox template, not on the spawned copy, so the copy must be replaced
    /// for new text to appear.
    /// </summary>
    void DestroyFire()
    {
        Destroy(Tfire);
        Tfire = Instantiate(TextBox, TextBoxPosition.position, TextBoxPosition.rotation).gameObject;
    }
    #endregion 파이어 삭제

    #region 페이지 표시해주기
    /// <summary>
    /// The parameter hides the pagecount field of the same name; only the argument is used.
    /// </summary>
    void PageText(int pagecount)
    {
        Debug.Log("pagecount : " + pagecount);
        // Gives, for example, "2 / 3" for PageText(2) with three pages.
        string pagenum = pagecount + " / " + TextMode;
        Page.GetComponent<TextMesh>().text = pagenum;
        // The text is set on the Page template first, so the copy spawned at PagePosition carries
        // it. Pfire keeps that copy for the next Destroy.
        Pfire = Instantiate(Page, PagePosition.position, PagePosition.rotation).gameObject;
    }
	#endregion 페이지 표시해주기
}
