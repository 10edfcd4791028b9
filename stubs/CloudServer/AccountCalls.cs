// Stands in for the cloud's account servers: account lookup, sign-in (validateAccount), encryption key,
// two-factor and trusted-computer codes (written to otp/<account>.txt in place of an e-mail), server token,
// quota, account pages, device info, error reports (reports/), the daily desktop notice (notice.xml) and the
// update check (version.txt). Answers take the forms the programs read (KEY=VALUE lines, attributes, JSON).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using IDComponent.AppResource;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    public class AccountCalls
    {
        private readonly CloudData data;
        private readonly Random random = new Random();

        public AccountCalls(CloudData data)
        {
            this.data = data;
        }

        /// <summary>The accounts of an e-mail: "Success: name:active name:cancel", or "Error: ... not found".</summary>
        public Answer ListUserAccounts(Call call)
        {
            string email = call["username"].Trim();
            List<Account> found = data.Accounts().Where(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase)).ToList();
            if (found.Count == 0)
            {
                return Answer.Of("Error: e-mail address " + email + " not found");
            }
            return Answer.Of("Success: " + string.Join(" ", found.Select(a => a.Name + (a.Status == "C" ? ":cancel" : ":active"))));
        }

        /// <summary>
        /// Signs in: the account's settings as KEY=VALUE lines. A wrong name or password gives an ERROR with the
        /// message key of a failed authentication; a cancelled, expired, maintained or blocked account sends its
        /// status and an empty ERROR.
        /// </summary>
        public Answer ValidateAccount(Call call)
        {
            Account account = data.SignIn(call["uid"], call["pwd"]);
            if (account == null)
            {
                return Answer.Of("ERROR=MSG_AUTHENTICATIONFAILED::" + ResourceDictionary.Resources.GetResource("ELMERAIDRIVE") + "\n");
            }
            StringBuilder lines = new StringBuilder();
            lines.Append("ACCSTATUS=" + (account.Status == "B" ? "A" : account.Status) + "\n");
            lines.Append("ACCBLOCKED=" + (account.Status == "B" ? "y" : "n") + "\n");
            if (account.Status != "A")
            {
                return Answer.Of(lines + "ERROR=\n");
            }
            string server = "http://" + call.Host + ":" + call.Port;
            long used = data.UsedQuota(account.Name);
            lines.Append("ACCTYPE=IBSYNC\n");
            lines.Append("EMAILID=" + account.Email + "\n");
            lines.Append("KEYSTATUS=" + account.KeyStatus + "\n");
            lines.Append("KEYTYPE=" + account.KeyType + "\n");
            lines.Append("SERVERNAME=" + server + "\n");
            lines.Append("QUOTASERVER=" + server + "\n");
            lines.Append("WEBPORT=\n");
            lines.Append("PLAN=unpaid\n");
            lines.Append("TQUOTA=" + account.Quota + "\n");
            lines.Append("USPACEBYTES=" + used + "\n");
            lines.Append("QUOTALIMIT=" + (used >= account.Quota ? "1" : "0") + "\n");
            lines.Append("SUBACC=false\n");
            lines.Append("IsDedupServer=" + account.Dedup + "\n");
            lines.Append("NOTIFYSERVERIP_RM=http://" + call.Host + "\n");
            lines.Append("NOTIFYSERVERIP_RM_HTTPS=http://" + call.Host + "\n");
            return Answer.Of(lines.ToString());
        }

        /// <summary>Sets the encryption key of an account that has none: the default key, or the private key sent.</summary>
        public Answer ConfigureAccount(Call call)
        {
            Account account = data.SignIn(call["uid"], call["pwd"]);
            if (account == null)
            {
                return Answer.Of("<root message=\"ERROR\" desc=\"invalid username or password\"/>");
            }
            if (account.KeyStatus == "SET")
            {
                return Answer.Of("<root message=\"ERROR\" desc=\"encryption key is already set\"/>");
            }
            string type = call["enctype"].ToLowerInvariant();
            if (type != "default" && (type != "private" || call["pvtkey"].Length < 4))
            {
                return Answer.Of("<root message=\"ERROR\" desc=\"invalid encryption type or key\"/>");
            }
            account.KeyType = type == "private" ? "PRIVATE" : "DEFAULT";
            account.KeyStatus = "SET";
            account.PrivateKey = type == "private" ? call["pvtkey"] : string.Empty;
            data.SaveAccount(account);
            return Answer.Of("<root message=\"SUCCESS\" desc=\"" + account.KeyType.ToLowerInvariant() + " encryption key set\"/>");
        }

        /// <summary>The server time as the remote-management token: 16 digits, each group of four "abcd" sent as "cdab".</summary>
        public Answer GetToken(Call call)
        {
            if (data.SignIn(call["uid"], call["pwd"]) == null)
            {
                return Answer.Of("invalid login");
            }
            string time = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString().PadRight(16, '0');
            StringBuilder token = new StringBuilder();
            for (int i = 0; i < 16; i += 4)
            {
                token.Append(time.Substring(i + 2, 2) + time.Substring(i, 2));
            }
            return Answer.Of("{\"token\":\"" + token + "\"}", "application/json");
        }

        /// <summary>Total and used bytes of an account.</summary>
        public Answer GetAccountQuota(Call call)
        {
            Account account = data.SignIn(call["uid"], call["pwd"]);
            if (account == null)
            {
                return Answer.Of("<root message=\"ERROR\" desc=\"invalid username or password\"/>");
            }
            return Answer.Of("<root message=\"SUCCESS\" totalquota=\"" + account.Quota + "\" usedquota=\"" + data.UsedQuota(account.Name) + "\"/>");
        }

        /// <summary>
        /// Two-factor check at sign-in: with 2FA on, a new code goes into otp/&lt;account&gt;.txt and the answer names
        /// the e-mail it stands for; with 2FA off, error 1. Compact JSON, as the client splits it on ',' and ':'.
        /// </summary>
        public Answer SendOtp(Call call)
        {
            Account account = data.SignIn(Decrypt(call["username"], "AES_KEY_16_CHARS"), Decrypt(call["password"], "AES_KEY_16_CHARS"));
            if (account == null)
            {
                return Answer.Of("{\"error\":\"2\"}", "application/json");
            }
            if (account.TwoFactor != "1")
            {
                return Answer.Of("{\"error\":\"1\"}", "application/json");
            }
            WriteCode(account);
            return Answer.Of("{\"error\":\"0\",\"enabled\":\"true\",\"status\":\"1\",\"email\":\"" + account.Email + "\"}", "application/json");
        }

        /// <summary>Checks a two-factor code against the last one sent: error 0 when it matches.</summary>
        public Answer VerifyOtp(Call call)
        {
            Account account = data.SignIn(Decrypt(call["username"], "AES_KEY_16_CHARS"), Decrypt(call["password"], "AES_KEY_16_CHARS"));
            if (account == null || !TakeCode(account, call["otp"]))
            {
                return Answer.Of("{\"error\":\"1\"}", "application/json");
            }
            return Answer.Of("{\"error\":\"0\"}", "application/json");
        }

        /// <summary>Whether the caller's address is a trusted computer of the account (trusted/&lt;account&gt;.txt).</summary>
        public Answer CheckTrustedIp(Call call)
        {
            Account account = JsonSignIn(call);
            if (account == null)
            {
                return Json("FAILURE", "invalid username or password");
            }
            bool trusted = data.ReadRecords(data.PathOf("trusted", account.Name + ".txt")).Any(line => line.Trim() == call.RemoteIp);
            return Answer.Of(new JObject { { "message", trusted ? "SUCCESS" : "FAILURE" }, { "desc", new JObject { { "ip", call.RemoteIp }, { "is_trusted", trusted } } } }.ToString(), "application/json");
        }

        /// <summary>Sends a trust-this-computer code: written to otp/&lt;account&gt;.txt.</summary>
        public Answer SendTrustOtp(Call call)
        {
            Account account = JsonSignIn(call);
            if (account == null)
            {
                return Json("FAILURE", "invalid username or password");
            }
            WriteCode(account);
            return Json("SUCCESS", "verification code sent to " + account.Email);
        }

        /// <summary>Checks a trust-this-computer code; on a match the caller's address becomes trusted.</summary>
        public Answer VerifyTrustOtp(Call call)
        {
            Account account = JsonSignIn(call);
            if (account == null)
            {
                return Json("FAILURE", "invalid username or password");
            }
            if (!TakeCode(account, (string)JObject.Parse(call.Body)["otp"]))
            {
                return Json("FAILURE", "invalid verification code");
            }
            string path = data.PathOf("trusted", account.Name + ".txt");
            data.WriteAll(path, string.Concat(data.ReadRecords(path).Where(line => line.Trim() != call.RemoteIp).Select(line => line + "\n")) + call.RemoteIp + "\n");
            return Json("SUCCESS", "computer trusted");
        }

        /// <summary>A session for the account, share or upgrade page: "SUCCESS:&lt;id&gt;".</summary>
        public Answer AccountRequest(Call call)
        {
            Account account = data.SignIn(call["uid"], call["pwd"]);
            if (account == null)
            {
                return Answer.Of("ERROR: invalid username or password");
            }
            if (call["op_type"].Length == 0)
            {
                return Answer.Of("ERROR: no op_type");
            }
            return Answer.Of("SUCCESS:" + Guid.NewGuid().ToString("N"));
        }

        /// <summary>The computer's system and version, for an account with that password.</summary>
        public Answer UpdateOsInfo(Call call)
        {
            if (data.SignIn(call["username"], call["password"]) == null)
            {
                return Answer.Error(401, "invalid username or password");
            }
            return Answer.Of("SUCCESS");
        }

        /// <summary>An error report, kept as one file in reports/ in place of the mail.</summary>
        public Answer NotifyUnicode(Call call)
        {
            if (call["EMAIL"].Length == 0)
            {
                return Answer.Error(400, "ERROR: no recipient");
            }
            string name = DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".txt";
            data.WriteAll(data.PathOf("reports", name), "To: " + call["EMAIL"] + "\nFrom: " + call["user_email"] + "\nSubject: " + call["SUBJECT"] + "\n\n" + call["CONTENT"] + "\n");
            return Answer.Of("SUCCESS: report " + name + " received");
        }

        /// <summary>
        /// The daily desktop notice of notice.xml (its elements TITLE, message1 desc=, LHS_IMG, Button_IMG,
        /// Button_LINK) for an account, or result failure; the account's name comes first.
        /// </summary>
        public Answer DesktopNotification(Call call)
        {
            Account account = data.SignIn(call["username"], call["password"]);
            string notice = data.ReadText(data.PathOf("notice.xml"));
            string inner = notice.Length == 0 ? string.Empty : System.Xml.Linq.XElement.Parse(notice).Elements().Aggregate(string.Empty, (text, element) => text + element);
            bool ok = account != null && inner.Length > 0;
            return Answer.Of("<notification><user>" + SecurityElement.Escape(call["username"]) + "</user><result>" + (ok ? "success" : "failure") + "</result>" + (ok ? inner : string.Empty) + "</notification>", "text/xml");
        }

        /// <summary>The version of the application named (version.txt) and its setup's name.</summary>
        public Answer AppVersion(Call call)
        {
            string name = call["appname"].Trim();
            string version = data.ReadText(data.PathOf("version.txt")).Trim();
            if (name.Length == 0)
            {
                return Answer.Of("Please enter application name");
            }
            if (version.Length == 0 || !string.Equals(name, ResourceDictionary.Resources.GetResource("SAppName"), StringComparison.OrdinalIgnoreCase))
            {
                return Answer.Of("No application with the given name");
            }
            return Answer.Of(new JObject { { "version", version }, { "setupname", name + "Setup_" + version + ".exe" } }.ToString(), "application/json");
        }

        private Account JsonSignIn(Call call)
        {
            JObject body = JObject.Parse(call.Body);
            return data.SignIn(Decrypt((string)body["username"], "YOUR_16_BYTE_KEY"), Decrypt((string)body["password"], "YOUR_16_BYTE_KEY"));
        }

        private static Answer Json(string message, string desc)
        {
            return Answer.Of(new JObject { { "message", message }, { "desc", desc } }.ToString(), "application/json");
        }

        private void WriteCode(Account account)
        {
            data.WriteAll(data.PathOf("otp", account.Name + ".txt"), random.Next(100000, 1000000) + "\n");
        }

        /// <summary>True when the code is the last one sent; it is then used up.</summary>
        private bool TakeCode(Account account, string code)
        {
            string path = data.PathOf("otp", account.Name + ".txt");
            string sent = data.ReadText(path).Trim();
            if (sent.Length == 0 || sent != (code ?? string.Empty).Trim())
            {
                return false;
            }
            File.Delete(path);
            return true;
        }

        /// <summary>The text of Base64(IV + AES-128-CBC(UTF-8)), as the client encrypts user names and passwords.</summary>
        private static string Decrypt(string value, string key)
        {
            try
            {
                byte[] all = Convert.FromBase64String(value ?? string.Empty);
                using (Aes aes = Aes.Create())
                {
                    aes.Key = Encoding.ASCII.GetBytes(key);
                    aes.IV = all.Take(16).ToArray();
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    {
                        return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(all, 16, all.Length - 16));
                    }
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
