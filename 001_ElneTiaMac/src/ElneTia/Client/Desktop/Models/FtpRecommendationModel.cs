namespace ElneTia.Client.Desktop.Models
{
    public class FtpRecommendationModel
    {
    }
}
