using System;
using System.IO;
using Client.Utility;
using IDComponent.AppResource;
using Xunit;

namespace Tests.Client
{
    public class ParserTests
    {
        [Fact]
        public void ParserReadsAnEngineOutputFileIntoItsAttributes()
        {
            ResourceDictionary.Resources.LoadResources(4);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + "_OutputFile_GetQuota.txt");
            File.WriteAllLines(file, new[] { "connection established", "<item message=\"SUCCESS\" totalquota=\"10737418240\" usedquota=\"2048\" files_count=\"3\"/>" });
            GlobalOperation global = new GlobalOperation { OpType = "getquota" };
            Parser parser = new Parser();
            AttributeDetails attributes = new AttributeDetails();

            string[] lines = File.ReadAllLines(file);
            Assert.False(parser.XMLParser(global, lines[0], ref attributes));
            Assert.True(parser.XMLParser(global, lines[1], ref attributes));
            Assert.Equal("SUCCESS", attributes.fQuatoError);
            Assert.Equal("10737418240", attributes.fTotalQuota);
            Assert.Equal("2048", attributes.fUsedQuota);
            Assert.Equal("3", attributes.fCount);
            File.Delete(file);
        }
    }
}
