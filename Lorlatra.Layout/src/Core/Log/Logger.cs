/*
 * ILogger implementation whose Log discards every message.
 */
using System;

namespace Lorlatra.Layout.Core.Log
{
    public class Logger : ILogger
    {
        public void Log(String message)
        {

        }
    }
}
