// Stands in for the remote-management notify servers (012, run by the service): named channels kept as files
// in channels/ (the name URL-escaped). push stores what is sent (dc=1 adds an item to a "###" list instead),
// sub reads it back ("noop" when empty), clear empties it, websock takes the waiting request and websockr
// leaves the answer beside it (<name>.reply), cbpush adds or (rm=1) removes an item of a list. Only the old
// API, with names in clear, is kept: a call of the new API is answered with the reset type, which makes the
// client fall back to the old one.
using System;
using System.IO;
using System.Linq;
using IDComponent.Utility;
using Newtonsoft.Json.Linq;

namespace CloudServer
{
    public class ChannelCalls
    {
        private readonly CloudData data;

        public ChannelCalls(CloudData data)
        {
            this.data = data;
        }

        public Answer Sub(Call call)
        {
            return Content(data.ReadText(FileOf(call)));
        }

        public Answer Push(Call call)
        {
            string content = call["content"];
            if (content.Length == 0)
            {
                return Type("content is empty");
            }
            string path = FileOf(call);
            if (call["dc"] == "1")
            {
                string text = Util.DecryptContent(content);
                content = string.Concat(data.ReadText(path).Split(new[] { "###" }, StringSplitOptions.RemoveEmptyEntries).Where(item => Util.DecryptContent(item) != text).Select(item => item + "###")) + content + "###";
            }
            data.WriteAll(path, content);
            return Type("content stored");
        }

        public Answer Clear(Call call)
        {
            File.Delete(FileOf(call));
            return Type("ok");
        }

        public Answer Websock(Call call)
        {
            string path = FileOf(call);
            string request = data.ReadText(path);
            File.Delete(path);
            return Content(request);
        }

        public Answer Websockr(Call call)
        {
            data.WriteAll(FileOf(call) + ".reply", call["content"]);
            return Type("content stored");
        }

        public Answer CbPush(Call call)
        {
            string path = FileOf(call);
            string item = string.Join("&", call.Form.Where(f => f.Key != "cname" && f.Key != "st" && f.Key != "rm").Select(f => f.Key + "=" + f.Value));
            string rest = string.Concat(data.ReadText(path).Split(new[] { "###" }, StringSplitOptions.RemoveEmptyEntries).Where(old => old != item).Select(old => old + "###"));
            data.WriteAll(path, call["rm"] == "1" ? rest : rest + item + "###");
            return Type("ok");
        }

        /// <summary>The new API's calls: answered with its reset type ("type" is 870a8a4e there).</summary>
        public Answer NewApi(Call call)
        {
            return Answer.Of("{\"870a8a4e\":\"00000000\"}", "application/json");
        }

        private string FileOf(Call call)
        {
            string name = call["cname"];
            if (name.Length == 0)
            {
                throw new ArgumentException("no channel name");
            }
            return data.PathOf("channels", Uri.EscapeDataString(name));
        }

        private static Answer Content(string content)
        {
            return content.Length == 0 ? Answer.Of("{\"type\":\"noop\",\"content\":\"noop\"}", "application/json") : Answer.Of(new JObject { { "type", "data" }, { "content", content } }.ToString(), "application/json");
        }

        private static Answer Type(string type)
        {
            return Answer.Of(new JObject { { "type", type } }.ToString(), "application/json");
        }
    }
}
