namespace ElsaFen.LANDENEX.DataComponents
{
    /// <summary>
    /// Maps a help id of a screen to a help topic.
    /// </summary>
    public class HelpMap
    {
        public string HelpId { get; set; }

        public string MapId { get; set; }

        public string Topic { get; set; }
    }
}
