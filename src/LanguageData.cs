// UI texts in English and Chinese, picked by the device language code.
public static class LanguageData
{
    public static bool isEnglish = true;

    // 0 空, 1 皮肤前缀, 2 使用中, 4 排名, 5 名字, 6 分数, 7 复活, 8 双倍奖励, 9 开始, 11 已购买, 13 使用
    private static readonly string[] englishArray =
    {
        "", "Skin ", "In use", "", "Rank", "Name", "Score", "Revive", "Double reward", "Play", "", "Already bought", "", "Use"
    };

    private static readonly string[] chineseArray =
    {
        "", "皮肤", "使用中", "", "排名", "名字", "分数", "复活", "双倍奖励", "开始", "", "已购买", "", "使用"
    };

    // "zh" 开头为中文, 其余(包括空串)为英文
    public static string[] GetTextData(string lan)
    {
        if (lan != null && lan.StartsWith("zh", System.StringComparison.Ordinal))
        {
            isEnglish = false;
            return chineseArray;
        }
        isEnglish = true;
        return englishArray;
    }
}
