using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Collections;

namespace RemoteManagement
{
    /// <summary>
    /// Class to carry out channel operations. <br />
    /// // This class inturn uses the Connect class to do all the main Connect tasks. <br />
    /// </summary>
    class ChannelOperations
    {
        private static ChannelOperations instance = null;
        private Queue<RequestStream> PollingQueue;
        private Thread PollingThread;
        private Connect httConnect;

        /// <summary>
        /// Class for channel operations<br />
        /// Creates an object for RequestStream, Thread and Connect class <br />
        /// </summary>
        private ChannelOperations()
        {
            PollingQueue = new Queue<RequestStream>();
            PollingThread = new Thread(new ThreadStart(Polling));
            httConnect = new Connect();
        }

        /// <summary>
        ///  Accessor for the ChannelOperation object <br />
        ///  Singleton design pattern
        ///  Creates an instance of the ChannelOperation class  if it does not exist <br />
        ///  Returns the global instance of ChannelOperation class
        /// </summary>
        public static ChannelOperations Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ChannelOperations();
                }
                return instance;
            }
        }

        /// <summary>
        /// Adds the Request to the Polling Queue. <br />
        /// </summary>
        /// <param name="request"></param>
        public void AddtoQueue(RequestStream request)
        {
            PollingQueue.Enqueue(request);
        }

        /// <summary>
        /// This function starts the Notification Thread for the given request. <br />
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public bool StartThread(RequestStream request)
        {
            try
            {
                Thread httpThread = new Thread(() => NotificationThread(request));
                httpThread.Start();
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// This function handles the notification thread calls the getresponse and send the response back with the help of callback function <br />
        /// </summary>
        /// <param name="request"></param>
        private void NotificationThread(RequestStream request)
        {
            try
            {
                string ans = httConnect.GetResponse(request.request);
                if (request.CallBack != null)
                {
                    request.CallBack(ans);
                }
            }
            catch
            { }

        }

        /// <summary>
        /// Takes the next request from the Polling Queue and starts a thread for it <br />
        /// </summary>
        public void Polling()
        {
            try
            {
                RequestStream request = PollingQueue.Dequeue();
                if (request != null)
                {
                    StartThread(request);
                }
            }
            catch
            { }
        }
    }
}
