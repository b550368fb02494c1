// Stand-in for the crash-reporting client (Mindscape.Raygun4Net's RaygunClient): instead of sending a
// report to the outside service, Send writes it to the program's log. Compiled into the program, whose
// log it writes through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ElneTia;

namespace Mindscape.Raygun4Net
{
	public class RaygunClient
	{
		public RaygunClient(string apiKey)
		{
			ApiKey = apiKey;
		}

		public string ApiKey { get; }

		public string ApplicationVersion { get; set; }

		public void Send(Exception exception, IList<string> tags, IDictionary userCustomData)
		{
			var data = userCustomData == null ? "" : string.Join(", ", userCustomData.Keys.Cast<object>().Select(k => $"{k}={userCustomData[k]}"));
			TrackingLastFileLogger.Log($"Crash report (version {ApplicationVersion}; tags {string.Join(",", tags ?? new string[0])}; {data}): {exception}",
				nameof(RaygunClient), true);
		}
	}
}
