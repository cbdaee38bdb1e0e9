namespace ZENROLOR.Updater.Models
{
    /// <summary>
    /// The update server's JSON reply to a version check.
    /// </summary>
    public class SoftwareResponseModel
    {
        public bool IsSuccess { get; set; }
        public string LastVersion { get; set; }
        public string DownloadUrl { get; set; }
        public string Message { get; set; }
    }
}
