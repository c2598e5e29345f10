using UnityEngine;
using Vuforia;
//2014.03.02--->리뉴얼-->클라우드
public class CsCloud : MonoBehaviour, ICloudRecoEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES
    private CloudRecoBehaviour mCloudRecoBehaviour;
    private bool mIsScanning = false;
    #endregion //PRIVATE_MEMBER_VARIABLES
    #region PUBLIC_MEMBER_VARIABLES
    public ImageTargetBehaviour ImageTargetTemplate;
    /// <summary>
    /// Static, so CsButton can read it; only set to true, never cleared, so one match stays in
    /// effect for the rest of the session.
    /// </summary>
    public static bool isCorrect = false;
    public static bool check;
    public Transform TextBox;
    private Transform TextBoxPosition;
    private GameObject Tfire;
   
    #endregion //PUBLIC_MEMBER_VARIABLES
    #region ICloudRecoEventHandler_IMPLEMENTATION
   
    private string mTargetMetadata = "";
    private ObjectTracker mImageTracker;


    private int TextMode;
    private int num;
    private string TotalText = "2007년 5월 개관한 수성아트피아는 대구를 대표하는 명품아트센터로서 공연, 전시, 예술아카데미 세분야의 독자적 전문공간을 보유하고 있으며 타 공연장과 현경이 다른 외관과 내실로 공연장 운영에 차별화를 두고 있다. 수성아트피아는 회관이 위치한 무학산의 이미지를 살려 전면에서 보면 학이 날개를 펴고 비상하는 형상, 옆모습은 현 위치에 큰 연못이 있었다하여 배의 형상을 담고 있다. 또한 , 야간 경관 조명을 설치하여 건축상부와 지붕라인, 수직라인을 부각한 학의 이미지와 바닥분수, 테마별 식재한 조경식수 등으로 대구의 새로운 관광명소로 자리잡고 있다. 객석 맨 뒷줄과 무대 맨 앞줄의 거리가 21로서 초대형 공연장이며, 오페라, 뮤지컬, 발레, 연극, 무용, 음악회, 콘서트 등 여러 장르의 공연예술을 자유롭게 연출 가능한 아트센터이다. 또한 명품전시, 예술아카데미등을 통하여 다양한 문화를 소개하고 체험하여 문화적 삶의 질을 더 높이고 상호간의 문화향유를 지향하는 예술 공간이다.";
    /// <summary>
    /// Clicks are raycast but nothing is done with the hit.
    /// </summary>
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            pushFire();
        }
    }
    public void pushFire()
    {
        //오우루 만지면 작동
        RaycastHit hit;
        // 히트된 ray 정보 생성
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, Mathf.Infinity))
        {
        }

    }
    void Start()
    {
        CloudRecoBehaviour cloudRecoBehaviour = GetComponent<CloudRecoBehaviour>();
        if (cloudRecoBehaviour)
        {
            cloudRecoBehaviour.RegisterEventHandler (this);
        }
        // cache CloudRecoBehaviour:
        this.mCloudRecoBehaviour = cloudRecoBehaviour;
    }

    // called when TargetFinder has been initialized successfully
    public void OnInitialized ()
    {
        // Cached because OnNewSearchResult needs the tracker's TargetFinder to enable tracking of
        // each result.
        mImageTracker = TrackerManager.Instance.GetTracker<ObjectTracker> ();
    }
    // called if TargetFinder initialization has failed
    public void OnInitError (TargetFinder.InitState initError)
    {
    }
    // called if TargetFinder has failed to update
    public void OnUpdateError (TargetFinder.UpdateState updateError)
    {
    }
    public void OnStateChanged (bool scanning)
    {
        mIsScanning = scanning;
        if (scanning)
        {
            ObjectTracker tracker = TrackerManager.Instance.GetTracker<ObjectTracker>();
            // Passing false clears earlier cloud trackables each time scanning restarts, so only
            // the newest result stays tracked.
            tracker.TargetFinder.ClearTrackables(false);
        }

    }
    // called when a new search result is available: this is the main callback
    public void OnNewSearchResult(TargetFinder.TargetSearchResult targetSearchResult)
    {
        // Duplicate the ImageTargetBehaviour that is already in the scene to represent the new result
        GameObject newImageTargetTemplate = Instantiate(ImageTargetTemplate.gameObject);

        // We extract the meta data here.
        string metaData = targetSearchResult.MetaData;

        // Enable the new result with the same ImageTargetBehaviour:
        mImageTracker.TargetFinder.EnableTracking (targetSearchResult, newImageTargetTemplate);


        Debug.Log("Metadata value is " + metaData);
        mTargetMetadata = metaData;

        Debug.Log("Length : " + metaData.Length);
        // Only the metadata values img5 and uml mark a match; any other result is still tracked
        // but does not open the description.
        switch (metaData)
        {
            case "img5":
                isCorrect = true;
                break;
            case "uml":
                isCorrect = true;
                break;
        }
        

        // Turns cloud recognition back on if it stopped, so further targets can be found.
        if (mIsScanning==false)
        {
            mCloudRecoBehaviour.CloudRecoEnabled = true;
        }
    }
    #endregion //ICloudRecoEventHandler_IMPLEMENTATION
}
