/*
 * Drives a loading screen: a DOTween-driven progress bar with a percentage label, rotating tips
 * and a three-step animated label, with a static Self set by the first instance to start. Start
 * wires up child widgets and textures, then calls ShowLogin, which runs the bar and schedules a
 * load-finished notice two seconds later. ShowLogin and ShowLoading tween the bar toward a target,
 * while Hide finishes it to 100% and then resets and deactivates the object. The label and tip
 * loops end once the object is inactive.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Loading : MonoBehaviour { 
    
    private Transform tfSelf;
    private GameObject objSelf;
    private UISlider uiSlider;
    private UILabel lb_progress;
    private UILabel lb_tips;
    private UILabel lb_loadAnim;
    private bool isAnim;
    Tweener start_loading;
    string[] loadAnimStr = new string[] { "游戏加载中.", "游戏加载中..", "游戏加载中..." };

    private static Loading self = null;
    public static Loading Self
    {
        get { return self; }
    }
 
    void Start() {
        // Only the first instance becomes Self; later ones run normally but are not reachable
        // through it.
        if (self == null) self = this;

        tfSelf = transform;
        objSelf = gameObject;
        uiSlider = tfSelf.FindChild("root/Slider").GetComponent<UISlider>();
        lb_progress = tfSelf.FindChild("root/Slider/progress").GetComponent<UILabel>();
        lb_tips = tfSelf.FindChild("root/Slider/tips").GetComponent<UILabel>();
        lb_loadAnim = tfSelf.FindChild("root/Slider/load").GetComponent<UILabel>();
       UITexture t = tfSelf.FindChild("root/Texture").GetComponent<UITexture>();
        t.mainTexture=Engine001.Instance.assetMgrIO.GetTexture("eq_image_denglu3.png");
        
        UITexture t1 = tfSelf.FindChild("root/girls").GetComponent<UITexture>();
        t1.mainTexture = Engine001.Instance.assetMgrIO.GetTexture("girlimg.png");

        Init();
        ShowLogin();
    }

    IEnumerator ShowAnim()
    {
        isAnim = true;
        int index = 0;
        // Cycles the three texts every half second; index wraps back to 0 after the third.
        while (gameObject.activeSelf)
        {
            if (index >= loadAnimStr.Length) index = 0;
            lb_loadAnim.text = loadAnimStr[index];
            index++;
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void ShowLogin(float from = 0, float to = 0.8f, float time = 5f)
    {
        // Run on another object's coroutine runner rather than this one, so the notice still fires
        // if this screen is deactivated before the two seconds pass.
        VelnetraSDK.Self.StartCoroutine(Finshload());
        StartProgress(false, from, to, time);
    }

    IEnumerator Finshload()
    {
        yield return new WaitForSeconds(2);
        PacketInfo.NoticeGameLoadFinish();

    }	
   
   public void ShowLoading(float from = 0, float to = 0.8f, float time = 5f)
   
    {
        StartProgress(false, from, to, time);
    }
    /// <summary>
    /// 主界面隐藏loading
    /// </summary>
    public void Hide(float time = 0.5f)
    {
        // If the screen is already hidden, nothing happens.
        if (objSelf.activeSelf)
        StartProgress(true, uiSlider.value, 1f, time);
        
    }

    private void HideSelf() {
        // Clearing isAnim lets the next StartProgress start the dot animation again, since Unity
        // stops this object's coroutines when it is deactivated.
        Init();
        objSelf.SetActive(false);
    }

    private void StartProgress(bool hide, float from, float to, float time) {
        objSelf.SetActive(true);
        if (!hide)
        {
            if (start_loading != null)
            {
                // The tween is kept alive by SetAutoKill(false), so later calls reuse it with new
                // start, end and duration instead of creating another.
                start_loading.ChangeValues(from, to, time);
                start_loading.Restart();
            }
            else
            {
#pragma warning disable 618
                start_loading = DOTween.To((a) =>
                {
                    uiSlider.value = a;
                    // The bar value is 0..1, so it is scaled to a whole-number percentage, e.g.
                    // 0.8 shows "80%".
                    lb_progress.text = Global_Variable.SuperRound(a * 100, 0) + "%";
                }, from, to, time);
#pragma warning restore 618
                start_loading.SetAutoKill(false);
            }
            ShowTips();
        }
        else
        {
            // Stops the show tween, finishes from the bar's current value up to 1 over the given
            // time, then resets and hides the screen.
            if (start_loading != null)
            {
                start_loading.Pause();
            }
#pragma warning disable 618
            DOTween.To((a) =>
            {
                uiSlider.value = a;
                lb_progress.text = Global_Variable.SuperRound(a * 100, 0) + "%";
            }, from, 1f, time).OnComplete(HideSelf);
#pragma warning restore 618
        }

        // Guards against starting a second animation loop while one is already running.
        if (!isAnim)
            StartCoroutine(ShowAnim());
    }

    private void Init() {
        isAnim = false;
        uiSlider.value = 0;
        lb_progress.text = string.Empty; 
    }
	
    private void ShowTips() {
         StartCoroutine(Tips());
    }

    IEnumerator Tips()
    {
        while (gameObject.activeSelf)
        {
            lb_tips.text = GetSingleTips();
            if (lb_tips.text.Equals(string.Empty))
            {
                // An empty tip is retried after 0.1 s instead of holding a blank label for 3 s.
                yield return new WaitForSeconds(0.1f);
            }
            else
            {
                yield return new WaitForSeconds(3f);
            }
        }
    }

    private string GetSingleTips()
    {
        string tmp = string.Empty;
        if (Global_Variable.loadingTips != null && Global_Variable.loadingTips.dict != null)
        {
            // The integer Random.Range excludes its upper bound, so keys "0" to Count-1 are drawn;
            // with an empty table the key is "0".
            string key = Random.Range(0, Global_Variable.loadingTips.dict.Count).ToString();
            if (Global_Variable.loadingTips.dict.ContainsKey(key))
            {
                tmp = Global_Variable.loadingTips.dict[key];
            }
            else
            {
                // When the drawn key is absent, the current label text is returned so the
                // displayed tip stays unchanged.
                tmp = lb_tips.text;
            }

        }

        return tmp;
    }
}
