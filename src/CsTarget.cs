/*
 * Connects Vuforia tracking to the character. Registered with the TrackableBehaviour on the same
 * GameObject, it sets CsOwl.TargetCheck true while the target is detected, tracked or
 * extended-tracked, and false on any other status. That flag gates CsOwl's click handling.
 * receiveformAndroid logs a string and calls the Java method reData on the current Android
 * activity.
 */
using UnityEngine;
using Vuforia;


//2014.03.05 --> 트랙커블 이벤트를 주는 ITrackableEventHandler 추가--> 타겟 인식하면 실행
public class CsTarget : MonoBehaviour, ITrackableEventHandler {


    private TrackableBehaviour mTrackableBehaviour;
    private AndroidJavaObject androidJavaObject;
    #region 안드로이드에서 보내오는 데이터를 저장하는 변수
    private string mData;
    #endregion

    private bool targetcheck = false; //체크
    private GameObject VBobject;

	// Use this for initialization

    void Start()
    {
        
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            androidJavaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }
     

        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    public void OnTrackableStateChanged(
                                    TrackableBehaviour.Status previousStatus,
                                    TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            CsOwl.TargetCheck = true;
            Debug.Log("오브젝트 확인");

        }
        else
        {
            CsOwl.TargetCheck = false;
            Debug.Log("오브젝트 미확인");
           
        }
    }

    #region 안드로이드에서 데이터를 받는 코드
    /// <summary>
    /// Needs the Android activity captured in Start, which is set only when running on Android.
    /// </summary>
    public void receiveformAndroid(string str)
    {
        Debug.Log("str값 : " + str);
        androidJavaObject.Call("reData", "유니티에서 안드로이드로 데이터 전송");
    }
	#endregion
}
