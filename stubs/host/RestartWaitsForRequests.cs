// Stand-in for what this host lacks: on the host that the site was written for, a restart of the
// application (saving web.Config in set_1 is one) waits for the requests in flight. Mono's
// System.Web unloads the application at once, which cut set_1's save off after web.Config. This
// module, registered in web.Config's httpModules, counts the requests until their answers are
// sent and holds the unload until none is left.
using System;
using System.Threading;
using System.Web;

namespace WebSite
{
	public class RestartWaitsForRequests : IHttpModule
	{
		static int inFlight;

		// Once for each start of the application. At most 30 seconds, so that a request that never
		// ends cannot stop the restart.
		static RestartWaitsForRequests()
		{
			AppDomain.CurrentDomain.DomainUnload += delegate
			{
				for (int i = 0; i < 600 && Volatile.Read(ref inFlight) > 0; i++)
					Thread.Sleep(50);
			};
		}

		public void Init(HttpApplication app)
		{
			app.BeginRequest += delegate
			{
				Interlocked.Increment(ref inFlight);
				HttpWorkerRequest worker = (HttpWorkerRequest)((IServiceProvider)app.Context).GetService(typeof(HttpWorkerRequest));
				worker.SetEndOfSendNotification(delegate { Interlocked.Decrement(ref inFlight); }, null);
			};
		}

		public void Dispose()
		{
		}
	}
}
