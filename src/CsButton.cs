/*
 * Shows a window of paged text when a toggle button is switched on and a cloud target has been
 * recognised. On a Fire1 click, Update casts a ray from the main camera through the mouse. Hitting
 * an object tagged BUTTON1 flips the static VirtualCheck flag and swaps this object's texture.
 * OnGUI opens a window only while VirtualCheck and CsCloud.isCorrect are both true. Its ShowGUI
 * callback cuts TotalText into 100-character pages and draws < and > buttons that move the page
 * index num.
 */
using UnityEngine;
//원래있던 클래스명 Csbutton으로 변경
public class CsButton : MonoBehaviour
{
    private bool check; //상단버튼을 누를 시
    /// <summary>
    /// Static, so one value is shared by every CsButton instance. PushButton flips it and OnGUI
    /// reads it to decide whether the window is drawn. It starts false, so the window stays hidden
    /// until the first BUTTON1 click.
    /// </summary>
    static bool VirtualCheck = false; // 가상버튼 설명 버튼

    /// <summary>
    /// Rebuilt from TotalText on every ShowGUI call. It holds 100-character pages, and the last
    /// page may be shorter.
    /// </summary>
    private string[] arrText;
    /// <summary>
    /// Page count that ShowGUI last computed, from 2 to 9; it selects the button block in the
    /// switch. It stays 0 while the text is 100 characters or fewer, so no paging buttons appear
    /// then.
    /// </summary>
    private int TextMode;
    /// <summary>
    /// Index of the page being shown. It starts at 0, and the &lt; and &gt; buttons keep it between
    /// 0 and TextMode - 1.
    /// </summary>
    private int num;
    /// <summary>
    /// Source text for the window. Its length picks the branch in ShowGUI: one branch for each
    /// 100-character band, up to 900.
    /// </summary>
    private string TotalText = "2007년 5월 개관한 수성아트피아는 대구를 대표하는 명품아트센터로서 공연, 전시, 예술아카데미 세분야의 독자적 전문공간을 보유하고 있으며 타 공연장과 현경이 다른 외관과 내실로 공연장 운영에 차별화를 두고 있다. 수성아트피아는 회관이 위치한 무학산의 이미지를 살려 전면에서 보면 학이 날개를 펴고 비상하는 형상, 옆모습은 현 위치에 큰 연못이 있었다하여 배의 형상을 담고 있다. 또한 , 야간 경관 조명을 설치하여 건축상부와 지붕라인, 수직라인을 부각한 학의 이미지와 바닥분수, 테마별 식재한 조경식수 등으로 대구의 새로운 관광명소로 자리잡고 있다. 객석 맨 뒷줄과 무대 맨 앞줄의 거리가 21로서 초대형 공연장이며, 오페라, 뮤지컬, 발레, 연극, 무용, 음악회, 콘서트 등 여러 장르의 공연예술을 자유롭게 연출 가능한 아트센터이다. 또한 명품전시, 예술아카데미등을 통하여 다양한 문화를 소개하고 체험하여 문화적 삶의 질을 더 높이고 상호간의 문화향유를 지향하는 예술 공간이다.";
    void Start()
    {

    }
    /// <summary>
    /// GetButtonDown is true only on the frame the Fire1 button goes down, so holding the button
    /// does not repeat the toggle.
    /// </summary>
    void Update()
    {
        // 클릭 이벤트 발생 시
        if (Input.GetButtonDown("Fire1"))
        {
            // 이벤트 처리
            PushButton();
        }
    }

    /// <summary>
    /// Casts an unbounded ray from the main camera through the cursor and reacts only when the
    /// nearest hit carries the BUTTON1 tag. Camera.main is null when no camera is tagged
    /// MainCamera, and the call would then throw.
    /// </summary>
    private void PushButton()
    {
        //버튼누를시 실행
        RaycastHit hit;
        // 히트된 ray 정보 생성
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
            // The texture is changed on the renderer of the object this script is attached to, not
            // on hit.transform.
            if (hit.transform.tag == "BUTTON1") //버튼태그가 달린 큐브를 클릭했을때
            {
                //버튼의 텍스쳐를 토글시키기 위한 코드
                if (VirtualCheck == true)
                {
                    // Going from true to false loads switchOn and hides the window; the else
                    // branch loads switchOff and shows it. Resources.Load looks the name up in a
                    // Resources folder, and the as-cast yields null if the asset is missing or is
                    // not a Texture2D.
                    transform.GetComponent<Renderer>().material.mainTexture = Resources.Load("switchOn") as Texture2D;
                    VirtualCheck = false;
                }
                else if (VirtualCheck == false)
                {
                    transform.GetComponent<Renderer>().material.mainTexture = Resources.Load("switchOff") as Texture2D;
                    VirtualCheck = true;
                }
            }
        }
    }
    /// <summary>
    /// IMGUI calls this once per GUI event, several times a frame, so ShowGUI and its page split
    /// run again on each event.
    /// </summary>
    void OnGUI()
    {
        // Both flags must be true: VirtualCheck comes from the BUTTON1 toggle, and
        // CsCloud.isCorrect is set when a cloud search result's metadata is img5 or uml.
        if (VirtualCheck == true && CsCloud.isCorrect == true)
        {
            // 상, 하, 좌, 우 수치를 px(캔버스 단위)로 수정
            string type = "<size=40>##</size>";

            if (CsCloud.isCorrect == true)
            {
                print("여기요!!!!!!!!!!!!!!!!!!1");
                // Window id 0 uses a 700x400 rect whose left edge sits 300 px left of the screen
                // centre; on a 1920x1080 screen it starts at x 660, y 465. The title is the name
                // placed inside a size-40 tag.
                GUI.Window(0, new Rect((Screen.width / 2) - 300, (Screen.height / 2) - 75, 700, 400), ShowGUI,  type.Replace("##", "수성아트피아"));
            }
        }
    }
    /// <summary>
    /// Window callback. It finds the 100-character band that TotalText's length falls in, fills
    /// arrText with that many pages and draws page num. It then stores the page count in TextMode
    /// and draws the paging buttons for that count.
    /// </summary>
    public void ShowGUI(int windowID)
    {
        string type = "<size=30>##</size>";

        // Short text needs no paging: it is drawn whole, and TextMode keeps its previous value.
        if (TotalText.Length <= 100)
        {
            GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + TotalText));
        }
        else if (TotalText.Length > 100 && TotalText.Length <= 200)//200이하라면
        {
            arrText = new string[2];
            for (int i = 0; i < arrText.Length; i++)//텍스트의 길이/100번만큼 반복문
            {
                if (i == arrText.Length - 1)
                {
                    // The last page takes whatever is left: a 150-character text gives pages of
                    // 100 and 50 characters.
                    arrText[i] = TotalText.Substring(i * 100, TotalText.Length - (i * 100));
                }
                else
                {
                    arrText[i] = TotalText.Substring(i * 100, 100);
                }
            }
            // num indexes the array built just above. It stays in range because the > bound in the
            // matching switch case is one less than this array's size.
            GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
            TextMode = 2;
        }
        else if (TotalText.Length > 200 && TotalText.Length <= 300)
        {
            arrText = new string[3];
            for (int i = 0; i < arrText.Length; i++)//텍스트의 길이/100번만큼 반복문
            {
                if (i == arrText.Length - 1)
                {
                    // Example: for 250 characters, pages are 0 to 99, 100 to 199, and a last page
                    // of 250 - 200 = 50 characters starting at 200.
                    arrText[i] = TotalText.Substring(i * 100, TotalText.Length - (i * 100));
                }
                else
                {
                    arrText[i] = TotalText.Substring(i * 100, 100);
                }
            }
            GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
            TextMode = 3;
        }
        else if (TotalText.Length > 300 && TotalText.Length <= 400)//400이하라면
        {
            arrText = new string[4];
            for (int i = 0; i < arrText.Length; i++)//텍스트의 길이/100번만큼 반복문
            {
                if (i == arrText.Length - 1)
                {
                    arrText[i] = TotalText.Substring(i * 100, TotalText.Length - (i * 100));
                }
                else
                {
                    arrText[i] = TotalText.Substring(i * 100, 100);
                }
            }
            // From four pages up, the label moves down to y 80 and grows to 300 px high.
            GUI.Label(new Rect(65, 80, 600, 300), type.Replace("##", "" + arrText[num]));
            TextMode = 4;
        }
        else if (TotalText.Length > 400 && TotalText.Length <= 500)
        {
            arrText = new string[5];
            for (int i = 0; i < arrText.Length; i++)//텍스트의 길이/100번만큼 반복문
            {
                if (i == arrText.Length - 1)
                {
                    arrText[i] = TotalText.Substring(i * 100, TotalText.Length - (i * 100));
                }
                else
                {
                    arrText[i] = TotalText.Substring(i * 100, 100);
                }
            }
            GUI.Label(new Rect(65, 80, 600, 300), type.Replace("##", "" + arrText[num]));
            TextMode = 5;
        }
        else if (TotalText.Length > 500 && TotalText.Length <= 600)
        {
            arrText = new string[6];
            for (int i = 0; i < arrText.Length; i++)//텍스트의 길이/100번만큼 반복문
            {
                if (i == arrText.Length - 1)
                {
                    arrText[i] = TotalText.Substring(i * 100, TotalText.Length - (i * 100));
                }
                else
                {
                    arrText[i] = TotalText.Substring(i * 100, 100);
                }
            }
            GUI.Label(new Rect(65, 80, 600, 300), type.Replace("##", "" + arrText[num]));
            TextMode = 6;
        }
        else if (TotalText.Length > 600 && TotalText.Length <= 700)
        {
            arrText = new string[7];
            for (int i = 0; i < arrText.Length; i++)//텍스트의 길이/100번만큼 반복문
            {
                if (i == arrText.Length - 1)
                {
                    arrText[i] = TotalText.Substring(i * 100, TotalText.Length - (i * 100));
                }
                else
                {
                    arrText[i] = TotalText.Substring(i * 100, 100);
                }
            }
            GUI.Label(new Rect(65, 80, 600, 300), type.Replace("##", "" + arrText[num]));
            TextMode = 7;
        }
        else if (TotalText.Length > 700 && TotalText.Length <= 800)//800이하라면
        {
            arrText = new string[8];
            for (int i = 0; i < arrText.Length; i++)//텍스트의 길이/100번만큼 반복문
            {
                if (i == arrText.Length - 1)
                {
                    arrText[i] = TotalText.Substring(i * 100, TotalText.Length - (i * 100));
                }
                else
                {
                    arrText[i] = TotalText.Substring(i * 100, 100);
                }
            }
            GUI.Label(new Rect(65, 80, 600, 300), type.Replace("##", "" + arrText[num]));
            TextMode = 8;
        }
        else if (TotalText.Length > 800 && TotalText.Length <= 900)//900이하라면
        {
            arrText = new string[9];
            for (int i = 0; i < arrText.Length; i++)//텍스트의 길이/100번만큼 반복문
            {
                if (i == arrText.Length - 1)
                {
                    arrText[i] = TotalText.Substring(i * 100, TotalText.Length - (i * 100));
                }
                else
                {
                    arrText[i] = TotalText.Substring(i * 100, 100);
                }
            }
            GUI.Label(new Rect(65, 80, 600, 300), type.Replace("##", "" + arrText[num]));
            TextMode = 9;
        }

        //라벨 넘겨주는 버튼
        string type1 = "<size=40>##</size>";
        // Each case draws a < button on the left and a > button on the right. The > button is
        // tested only when < was not clicked in the same event.
        switch (TextMode)
        {
            case 2:
                if (GUI.Button(new Rect(80, 240, 50, 50), type1.Replace("##", "<")))
                {
                    // Moving back is allowed only while num is above 0.
                    if (num != 0 && num > 0)
                    {
                        num = num - 1;
                        // Draws the new page at once in this event; the next OnGUI pass draws it
                        // again through the band branch above.
                        GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
                    }
                }
                else if (GUI.Button(new Rect(550, 240, 50, 50), ">"))
                {
                    // The forward bound is the last index, TextMode - 1, which is 1 here.
                    if (num != 1 && num < 1)
                    {
                        num = num + 1;
                        GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
                    }
                }
                break;
            case 3:
                if (GUI.Button(new Rect(80, 240, 50, 50), "<"))
                {
                    if (num != 0 && num > 0)
                    {
                        num = num - 1;
                        GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
                    }
                }
                else if (GUI.Button(new Rect(550, 240, 50, 50), ">"))
                {
                    if (num != 2 && num < 2)
                    {
                        num = num + 1;
                        GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
                    }
                }
                break;
            case 4:
                if (GUI.Button(new Rect(80, 240, 50, 50), "<"))
                {
                    if (num != 0 && num > 0)
                    {
                        num = num - 1;
                        GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
                    }
                }
                else if (GUI.Button(new Rect(550, 240, 50, 50), ">"))
                {
                    if (num != 3 && num < 3)
                    {
                        num = num + 1;
                        GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
                    }
                }
                break;
            case 5:
                // From five pages up, the buttons are 80 px and sit at y 300, with both labels
                // wrapped in the size-40 tag.
                if (GUI.Button(new Rect(80, 300, 80, 80), type1.Replace("##", "<")))
                {
                    if (num != 0 && num > 0)
                    {
                        num = num - 1;
                        // This immediate draw uses the (65, 40) rect, while the band branch for
                        // five pages draws at (65, 80).
                        GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
                    }
                }
                else if (GUI.Button(new Rect(550, 300, 80, 80), type1.Replace("##", ">")))
                {
                    if (num != 4 && num < 4)
                    {
                        num = num + 1;
                        GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
                    }
                }
                break;
            case 6:
                if (GUI.Button(new Rect(80, 300, 80, 80), type1.Replace("##", "<")))
                {
                    if (num != 0 && num > 0)
                    {
                        num = num - 1;
                        GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
                    }
                }
                else if (GUI.Button(new Rect(550, 300, 80, 80), type1.Replace("##", ">")))
                {
                    if (num != 5 && num < 5)
                    {
                        num = num + 1;
                        GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
                    }
                }
                break;
            case 7:
                if (GUI.Button(new Rect(80, 300, 80, 80), type1.Replace("##", "<")))
                {
                    if (num != 0 && num > 0)
                    {
                        num = num - 1;
                        GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
                    }
                }
                else if (GUI.Button(new Rect(550, 300, 80, 80), type1.Replace("##", ">")))
                {
                    if (num != 6 && num < 6)
                    {
                        num = num + 1;
                        GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
                    }
                }
                break;
            case 8:
                if (GUI.Button(new Rect(80, 300, 80, 80), type1.Replace("##", "<")))
                {
                    if (num != 0 && num > 0)
                    {
                        num = num - 1;
                        GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
                    }
                }
                else if (GUI.Button(new Rect(550, 300, 80, 80), type1.Replace("##", ">")))
                {
                    if (num != 7 && num < 7)
                    {
                        num = num + 1;
                        GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
                    }
                }
                break;
            case 9:
                // Nine pages use 100 px buttons, and forward paging stops at index 8.
                if (GUI.Button(new Rect(80, 300, 100, 100), type1.Replace("##", "<")))
                {
                    if (num != 0 && num > 0)
                    {
                        num = num - 1;
                        GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
                    }
                }
                else if (GUI.Button(new Rect(550, 300, 100, 100), type1.Replace("##", ">")))
                {
                    if (num != 8 && num < 8)
                    {
                        num = num + 1;
                        GUI.Label(new Rect(65, 40, 600, 200), type.Replace("##", "" + arrText[num]));
                    }
                }
                break;
        }
    }
}
