using UnityEngine;

/// <summary>
/// 签到item
/// </summary>
public class SignItem : MonoBehaviour
{
    /// <summary>
    /// 钻石
    /// </summary>
    public UILabel diaNumLabel;
    /// <summary>
    /// 问好
    /// </summary>
    public UISprite askSp;
    /// <summary>
    /// 视频
    /// </summary>
    public UISprite vedioSp;

    //索引
    private int index;
    //钻石数量
    private int diaNum;

    /// <summary>
    /// Read-only copies of what Init and ShowNumLabel set.
    /// </summary>
    public int Index
    {
        get
        {
            return index;
        }
    }

    public int DiaNum
    {
        get
        {
            return diaNum;
        }
    }
    // Start is called before the first frame update
    void Start ( )
    {

    }

    // Update is called once per frame
    void Update ( )
    {

    }

    /// <summary>
    /// 点击签到
    /// </summary>
    public void OnClickSignBtn ( )
    {
        //触发点击事件
        EventSender.Instance.TriggerSignSelectEvent ( this, null );
    }

    /// <summary>
    /// 初始化赋值
    /// </summary>
    /// <param name="num"></param>
    public void Init ( int num, int indexTem )
    {
        // Only one of the diamond label, question mark and video icon is visible at a time; Init
        // always starts on the label.
        diaNum = num;
        index = indexTem;

        diaNumLabel.gameObject.SetActive ( true );
        askSp.gameObject.SetActive ( false );
        vedioSp.gameObject.SetActive ( false );
        UpdateSignLabel ( );
    }

    /// <summary>
    /// 赋值
    /// </summary>
    private void UpdateSignLabel ( )
    {
        diaNumLabel.text = string.Empty + diaNum;
    }

    /// <summary>
    /// 显示次方图片
    /// </summary>
    /// <param name="num"></param>
    public void ShowNumLabel ( int num )
    {
        // Replaces the stored count as well as the label, so DiaNum always matches what is shown.
        diaNum = num;
        UpdateSignLabel ( );

        diaNumLabel.gameObject.SetActive ( true );
        askSp.gameObject.SetActive ( false );
        vedioSp.gameObject.SetActive ( false );
    }

    /// <summary>
    /// 显示问好
    /// </summary>
    public void ShowAsk ( )
    {
        // Hides the count but keeps diaNum, so DiaNum still returns the last value.
        diaNumLabel.gameObject.SetActive ( false );
        askSp.gameObject.SetActive ( true );
        vedioSp.gameObject.SetActive ( false );
    }

    /// <summary>
    /// 显示视频
    /// </summary>
    public void ShowVedio ( )
    {
        diaNumLabel.gameObject.SetActive ( false );
        askSp.gameObject.SetActive ( false );
        vedioSp.gameObject.SetActive ( true );
    }
}
