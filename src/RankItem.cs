using UnityEngine;

/// <summary>
/// 排行版item
/// </summary>
public class RankItem : MonoBehaviour
{
    /// <summary>
    /// 排行 显示
    /// </summary>
    public UILabel rankLb;
    /// <summary>
    /// 名字
    /// </summary>
    public UILabel nameLb;
    /// <summary>
    /// 分数
    /// </summary>
    public UILabel scoreLb;
    /// <summary>
    /// 排行 背景图片 
    /// </summary>
    public UISprite rankBgSp;



    // Start is called before the first frame update
    void Start ( )
    {

    }

    // Update is called once per frame
    void Update ( )
    {

    }

    /// <summary>
    /// 初始化设置
    /// </summary>
    public void Init ( int num, string name, int score )
    {
        // Fills the rank, name and score labels; a null name shows as empty text.
        rankLb.text = string.Empty + num;
        nameLb.text = string.Empty + name;
        scoreLb.text = string.Empty + score;
    }

    /// <summary>
    /// 更新为 前三
    /// </summary>
    public void ChangeFirstThreeItem ( )
    {
        // Top-three rows get their own background sprite and black text. Nothing shown switches a
        // row back, so a reused item keeps this style.
        rankBgSp.spriteName = "k_qiansan"; ;
        rankLb.color = Color.black;
        nameLb.color = Color.black;
        scoreLb.color = Color.black;
    }
}
