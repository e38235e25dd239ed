// Made-up names for the simulated leaderboard (more than 20, so a low best score can fall outside the top 20).
public static class RankPlayerNameData
{
    public static string[] PlayerNameArray =
    {
        "Bouncer", "SkyHopper", "Lily", "MaxPower", "Pebble", "Nova", "Tiger88", "Mia",
        "RollingStone", "Kite", "Ace", "Bubbles", "Zed", "Luna", "Rocket", "Momo",
        "Blaze", "Pixel", "Sunny", "Drift", "Echo", "Jumper", "Coco", "Orbit"
    };
}
