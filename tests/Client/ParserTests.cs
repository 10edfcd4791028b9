/*
 * Checks that the parser returns false for a plain status line and fills the quota fields of an
 * attribute record from an item line. The resources for application id 4 are loaded first.
 */
using Client.Utility;
using IDComponent.AppResource;
using Xunit;

namespace Tests.Client
{
    public class ParserTests
    {
        [Fact]
        public void ParserReadsAnEngineOutputLineIntoItsAttributes()
        {
            ResourceDictionary.Resources.LoadResources(4);
            GlobalOperation global = new GlobalOperation { OpType = "getquota" };
            Parser parser = new Parser();
            AttributeDetails attributes = new AttributeDetails();

            Assert.False(parser.XMLParser(global, "connection established", ref attributes));
            // Each XML attribute goes to its own field, and message lands in fQuatoError even when
            // it reports SUCCESS.
            Assert.True(parser.XMLParser(global, "<item message=\"SUCCESS\" totalquota=\"10737418240\" usedquota=\"2048\" files_count=\"3\"/>", ref attributes));
            Assert.Equal("SUCCESS", attributes.fQuatoError);
            Assert.Equal("10737418240", attributes.fTotalQuota);
            Assert.Equal("2048", attributes.fUsedQuota);
            Assert.Equal("3", attributes.fCount);
        }
    }
}
