/*
 * Keeps a local copy of the server's clock. StartServerTime logs in over HTTP with a password read
 * from a per-user file, receives an encoded token, decodes it to seconds since the Unix epoch and
 * stores that as a UTC DateTime. A System.Threading.Timer then adds one minute to the stored time
 * every 60 seconds, so the copy moves in one-minute steps. Token and GetServerTime both read the
 * stored time through DatetimeToLong, and Token also passes it through EncryptTime, whose group
 * swap mirrors the one DecryptTime undoes on the server's reply. StartServerTime must succeed
 * before the readers see a server-derived time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Web;
using System.IO;

namespace RemoteManagement.RemoteManageUtil
{
    public class ServerTime
    {
        string AppPath = string.Empty;
        string ExePath = string.Empty;
        IDComponent.Connect.HttpConnect httpcall;
        IDComponent.Utility.Util objUtil;
        string APPID = string.Empty;
        string username = string.Empty;
        string IBCOMMON = string.Empty;
        string tokenjsp = string.Empty;
        string admintokenjsp = string.Empty;

        /// <summary>
        /// Resolves the app id, the common folder and the two token endpoint resource values once,
        /// so every later token request reuses them; the two paths are also handed to the HTTP and
        /// utility helpers.
        /// </summary>
        public ServerTime(string apppath, string exepath, string username)
        {
            AppPath = apppath;
            ExePath = exepath;
            this.username = username;
            APPID = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Id");
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            tokenjsp = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Gettoken");
            admintokenjsp = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("GetAdmintoken");
            httpcall = new IDComponent.Connect.HttpConnect(AppPath, ExePath);
            objUtil = new IDComponent.Utility.Util(AppPath, ExePath);
        }

        /// <summary>
        /// This is the timer event for my timer.
        /// It is called every time the timer is supposed to
        /// update its value. 
        /// </summary>
        /// <param name="state"></param>
        void timer_servertime_Elapsed(Object state)
        {
            try
            {
                // Each tick advances the copy by one minute and nothing changes it in between, so
                // a reader can see a time up to a minute behind the server's.
                serverdatetime = serverdatetime.AddMinutes(1);
            }
            catch (Exception ex)
            {
                // The callback runs on a thread-pool thread; this catch only logs, so an exception
                // such as AddMinutes going past DateTime.MaxValue does not escape the callback.
                RemoteLog.Write_Trace("Exception in Timer, " + ex.Message);
            }
        }

        /// <summary>
        /// Created once by StartServerTime and released by stop; while it is null, no minute ticks
        /// happen.
        /// </summary>
        System.Threading.Timer timer_servertime = null;
        /// <summary>
        /// Holds the server time as UTC; it is default(DateTime) until StartServerTime succeeds,
        /// and it keeps its last value after stop.
        /// </summary>
        DateTime serverdatetime;

        public string Token
        {
            get
            {
                // The number from DatetimeToLong is right-padded to 16 digits inside EncryptTime
                // before its four-digit groups are half-swapped.
                return EncryptTime(Convert.ToInt64(IDComponent.Utility.Util.DatetimeToLong(serverdatetime)));
            }
        }

        /// <summary>
        /// returns current time
        /// </summary>
        /// <returns></returns>
        public string GetServerTime()
        {
            try
            {
                // The same number Token encodes, returned as plain digits.
                string currtime = Convert.ToInt64(IDComponent.Utility.Util.DatetimeToLong(serverdatetime)).ToString();
                return currtime;
            }
            catch (Exception)
            {
                // Any failure in the conversion yields an empty string instead of an exception.
                return string.Empty;
            }
        }

        /// <summary>
        /// Stops the timer
        /// </summary>
        public void stop()
        {
            // Repeated calls do nothing once the timer is gone; a later StartServerTime creates a
            // fresh one.
            if (timer_servertime != null)
            {
                timer_servertime.Dispose();
                timer_servertime = null;
            }
        }

        /// <summary>
        /// Server is started
        /// </summary>
        /// <param name="serverIP"></param>
        /// <param name="portno"></param>
        /// <returns></returns>
        public bool StartServerTime(string serverIP, string portno)
        {
            // An empty parent name makes GetServerToken use the plain user login rather than the
            // admin endpoint.
            return StartServerTime(serverIP, portno, string.Empty);
        }

         /// <summary>
        /// Server is started
        /// </summary>
        /// <param name="serverIP"></param>
        /// <param name="portno"></param>
        /// <param name="parentname"></param>
        /// <returns></returns>
        public bool StartServerTime(string serverIP, string portno ,string parentname)
        {
            try
            {
                #region Activation
                string serverTime = GetServerToken(serverIP, portno, parentname);
                // An empty result covers a missing password, an empty reply, an invalid-login
                // reply and exceptions caught inside GetServerToken.
                if (string.IsNullOrEmpty(serverTime))
                {
                    return false;
                }
                // The decoded token is taken as whole seconds after the Unix epoch, so 60 gives
                // one minute past it; a non-numeric token throws here and ends in the catch below,
                // returning false.
                long result_servertime = Convert.ToInt64(serverTime);
                serverdatetime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(result_servertime);
                #endregion

                #region Timer Related
                // Only the first successful call creates the timer; later calls just resynchronise
                // serverdatetime and keep the existing tick schedule.
                if (timer_servertime == null)
                {
                    RemoteLog.Write_Trace("Timer is Initializing...");
                    AutoResetEvent autoEvent = new AutoResetEvent(false);
                    // First tick after 60000 ms and then every 60000 ms, matching the one minute
                    // each tick adds.
                    timer_servertime = new System.Threading.Timer(timer_servertime_Elapsed,
                                        autoEvent, 60000, 60000);
                }
                #endregion

                return true;
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("StartServerTime: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Communicating to server 
        /// </summary>
        /// <param name="serverIP"></param>
        /// <param name="portno"></param>
        /// <param name="parentusername"></param>
        /// <returns></returns>
        string GetServerToken(string serverIP, string portno, string parentusername)
        {
            string pwd = string.Empty;
            string outparam = string.Empty;
            string rm_str = string.Empty;
            try
            {
                #region Read Password
                //read the pword from securefile
                try
                {
                    pwd = File.ReadAllText(AppPath + IBCOMMON + @"\" + username.Trim() + @"\" + username.Trim() + @".txt", Encoding.Unicode);
                }
                catch (Exception)
                {
                    // One retry after a five-second wait; if that also fails, pwd stays empty and
                    // the error is only logged.
                    System.Threading.Thread.Sleep(5000);
                    try
                    {
                        pwd = File.ReadAllText(AppPath + IBCOMMON + @"\" + username.Trim() + @"\" + username.Trim() + @".txt", Encoding.Unicode);

                    }
                    catch (Exception e1)
                    {
                        RemoteLog.Write_Trace("GetServerToken read: " + e1.Message);
                    }
                }
                pwd = IDComponent.Utility.Util.DecryptPwd(pwd);
                // An empty decrypted password ends the call before any network request.
                if (string.IsNullOrEmpty(pwd))
                {
                    RemoteLog.Write_Trace("GetServerToken pwd is null");
                    return string.Empty;
                }
                #endregion

                if (string.IsNullOrEmpty(parentusername))
                {
                    string strServerName = string.Empty;
                    string strTokenPath = tokenjsp;
                    // APPID "4" posts to the server named by the TomcatServerName resource with
                    // the token path appended; APPID "1" uses the token resource itself as the
                    // server with no path; any other APPID keeps an empty server name and the
                    // token path.
                    if (APPID == "4")
                    {
                        strServerName = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("TomcatServerName");
                    }
                    else if (APPID == "1")
                    {
                        strServerName = tokenjsp;
                        strTokenPath = "";
                    }

                    //check validity of credentials
                    httpcall.ExecutePost(strServerName, strTokenPath + "?", "uid=" + HttpUtility.UrlEncode(username) + "&pwd=" + HttpUtility.UrlEncode(pwd), objUtil.GetProxyStatus(), "POST", out outparam, "application/x-www-form-urlencoded");
                }
                else
                {
                    // A non-empty parent selects the admin token endpoint and adds the parent name
                    // as an extra form field; every value is URL-encoded for the form body.
                    httpcall.ExecutePost(admintokenjsp, "?", "parent=" + HttpUtility.UrlEncode(parentusername) + "&uid=" + HttpUtility.UrlEncode(username) + "&pwd=" + HttpUtility.UrlEncode(pwd), objUtil.GetProxyStatus(), "POST", out outparam, "application/x-www-form-urlencoded");
                }


                // Only newline characters are trimmed from both ends; other whitespace stays.
                outparam = outparam.Trim(new char[] { '\n' });
                if (string.IsNullOrEmpty(outparam))
                {
                    RemoteLog.Write_Trace("GetServerToken outparam is null");
                    return string.Empty;
                }
                // The phrase is matched case-insensitively anywhere in the reply, and a match
                // leaves rm_str empty.
                if (outparam.ToLowerInvariant().Contains("invalid login"))
                {
                    RemoteLog.Write_Trace("GetServerToken in invalid");
                }
                else
                {
                    // The token field must parse as a long; if parsing or decoding throws, the
                    // catch logs it and rm_str still holds the raw token text, which is then
                    // returned.
                    rm_str = IDComponent.Utility.Util.GetJsonAttribValue("token", outparam);
                    RemoteLog.Write_Trace("Rm_string : " + rm_str);
                    rm_str = DecryptTime(long.Parse(rm_str));
                }
            }
            catch (Exception ex)
            {
                RemoteLog.Write_Trace("Exception in GetServerToken : " + ex.Message);
            }
            finally
            {
                // Drops the local password and reply strings on every exit path.
                pwd = string.Empty;
                outparam = string.Empty;
            }
            return rm_str;
        }

        /// <summary>
        /// Undoes EncryptTime: the 16-digit format restores leading zeros lost while the token
        /// travelled as a number, each group's halves are swapped back and only the first 10 digits
        /// are kept. Example: 3412785600900000 formats to 3412-7856-0090-0000, decodes to
        /// 1234567890000000 and returns 1234567890.
        /// </summary>
        private string DecryptTime(long input)
        {
            string[] timearray = input.ToString("0000-0000-0000-0000").Split('-');
            string[] decryptarray = new string[4];
            for (int i = 0; i < timearray.Length; i++)
            {
                decryptarray[i] = decrypt(timearray[i]);
            }
            // The formatted value always has at least 16 digits, so Remove(10) has room to cut.
            return string.Join("", decryptarray).Remove(10);
        }

        /// <summary>
        /// Right-pads with zeros to 16 digits and swaps the halves of each four-digit group:
        /// 1234567890 becomes 1234567890000000, is formatted as 1234-5678-9000-0000 and gives
        /// 3412785600900000.
        /// </summary>
        private string EncryptTime(long input)
        {
            // An input already 16 or more digits long gets no padding.
            long time = long.Parse(input.ToString().PadRight(16, '0'));
            string[] timearray = time.ToString("0000-0000-0000-0000").Split('-');
            string[] encryptarray = new string[4];
            for (int i = 0; i < timearray.Length; i++)
            {
                encryptarray[i] = encrypt(timearray[i]);
            }
            return string.Join("", encryptarray);
        }

        /// <summary>
        /// Swaps the two-character halves of a group by reversing each half and then the whole
        /// string, so "1234" becomes "3412"; characters past the fourth are ignored.
        /// </summary>
        private string encrypt(string strtime)
        {
            char[] c1;
            char[] c2;
            char[] c3;
            c1 = strtime.Substring(0, 2).ToCharArray();
            Array.Reverse(c1);
            c2 = strtime.Substring(2, 2).ToCharArray();
            Array.Reverse(c2);
            c3 = (new string(c1) + new string(c2)).ToCharArray();
            Array.Reverse(c3);
            return new string(c3);
        }

        /// <summary>
        /// Reaches the same half swap by another route, reversing the whole group and then each
        /// half, so "3412" becomes "1234"; for four-character groups it gives the same result as
        /// encrypt.
        /// </summary>
        private string decrypt(string strtime)
        {
            char[] c1;
            char[] c2;
            char[] c3;
            c1 = strtime.ToCharArray();
            Array.Reverse(c1);
            string str2Reverse = new string(c1);
            c2 = str2Reverse.Substring(0, 2).ToCharArray();
            Array.Reverse(c2);
            c3 = str2Reverse.Substring(2, 2).ToCharArray();
            Array.Reverse(c3);
            return (new string(c2)) + (new string(c3));
        }
    }
}
