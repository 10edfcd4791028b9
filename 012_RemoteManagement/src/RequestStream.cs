/*
 * Pairs a web request with its response callback and user name.
 */
using System;
using System.Net;

namespace RemoteManagement
{
    public class RequestStream
    {
        public WebRequest request;
        public delReturnResponse CallBack;
        public string username = String.Empty;
    }
}
