using ElneTia.NonPortable.Http;

namespace ElneTia.Interfaces
{
    /// <summary>
    /// Gets a look at failed API calls; returns true when it dealt with the failure.
    /// </summary>
    public interface IHttpExceptionHandler
    {
        bool Handle(HttpException exception, string url);
    }
}
