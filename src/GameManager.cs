/// <summary>
/// The build's distribution channel; "wdj" shares through WeChat directly.
/// </summary>
public static class GameManager
{
    public static string ChanelTag = "";
}
