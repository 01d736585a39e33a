/*
 * Adapts a CloudDispatcher, built on the cloud host, to IAppDispatcher. Start blocks until the
 * dispatcher has started and Stop passes straight through. Sign-in does nothing and sign-out
 * throws NotSupportedException.
 */
using Lorlatra.Layout.Core;
using Lorlatra.Layout.CloudHost;
using System;

namespace Lorlatra.Auth.State
{
    public class AuthAppDispatcher : IAppDispatcher
    {
        CloudDispatcher CloudDispatcher { get; }
        public AuthAppDispatcher(ICloudHost cloudHost)
        {
            CloudDispatcher = new CloudDispatcher(cloudHost);
        }

        public void Start()
        {
            // Wait blocks the calling thread, and a failure inside the start task surfaces as an
            // AggregateException.
            CloudDispatcher.Start().Wait();
        }

        public void Stop()
        {
            CloudDispatcher.Stop();
        }

        public void OnSignIn()
        {
        }

        public void OnSignOut()
        {
            throw new NotSupportedException();
        }
    }
}
