/*
 * Checks how LayoutXmlReader.ParseXml turns serialized layout XML into a list of layout items.
 * Each case builds its XML by hand from Root and Prop: a root element with the accepted header, an
 * Items property, and one ItemN property per item holding name/value child properties. The cases
 * cover which items are kept, how name, location, caption and flags are read, the header checks
 * that throw, and the difference between having no Items property and having no named items.
 */
using QPulseWebServices.Core.Utils.FormLayout;
using Xunit;

namespace QPulseWebServices.Tests
{
    public class LayoutXmlReaderTests
    {
        /// <summary>
        /// This opening tag carries the accepted header: element XtraSerializer, version 1.0 and
        /// application DataLayoutControl. Each bad-header row changes one of these three, and every
        /// case supplies the closing tag itself.
        /// </summary>
        private const string Root = "<XtraSerializer version=\"1.0\" application=\"DataLayoutControl\">";

        private static string Prop(string name, string value) => $"<property name=\"{name}\">{value}</property>";

        [Fact]
        public void ParseXml_ReadsNamedItems()
        {
            // This 40-character name is 32 'n' characters followed by eight more, to show that
            // names are cut to 32 characters.
            string longName = new string('n', 32) + "gibberis";
            string xml = Root + "<property name=\"Items\" iskey=\"true\" value=\"3\">"
                + "<property name=\"Item1\" isnull=\"true\" iskey=\"true\">" + Prop("Name", "group1") + Prop("TypeName", "LayoutGroup")
                + Prop("Location", "{X=10,Y=20}") + Prop("Text", "Group") + Prop("TextVisible", "true")
                + Prop("ExpandButtonVisible", "true") + Prop("Expanded", "false") + "</property>"
                + "<property name=\"Item2\" isnull=\"true\" iskey=\"true\">" + Prop("TypeName", "EmptySpaceItem") + "</property>"
                + "<property name=\"Item3\" isnull=\"true\" iskey=\"true\">" + Prop("Name", longName) + Prop("Text", "Caption")
                + "<property name=\"Text\" iskey=\"true\">KeyText</property>" + Prop("ParentName", "group1")
                + Prop("Location", "{X=5,Y=7}") + "</property>"
                + "</property></XtraSerializer>";

            var items = LayoutXmlReader.ParseXml(xml);

            // Item2 has no Name, so it is dropped and two of the three items remain.
            Assert.Equal(2, items.Count);
            var g = items[0];
            // "{X=10,Y=20}" is read as X 10 and Y 20, the flags are read from "true" and "false",
            // and a missing ParentName gives null.
            Assert.Equal(("group1", "LayoutGroup", 10, 20, "Group", true, (string)null, true, false),
                (g.Name, g.TypeName, g.X, g.Y, g.Caption, g.TextVisible, g.ParentName, g.ExpandButtonVisible, g.Expanded));
            var c = items[1];
            Assert.Equal(32, c.Name.Length);
            Assert.Equal(longName.Substring(0, 32), c.Name);
            // A missing TypeName gives null and missing flags give false. The caption is
            // "Caption", from the plain Text property, not "KeyText" from the Text property marked
            // iskey.
            Assert.Equal(((string)null, 5, 7, "Caption", false, "group1", false, false),
                (c.TypeName, c.X, c.Y, c.Caption, c.TextVisible, c.ParentName, c.ExpandButtonVisible, c.Expanded));
        }

        [Fact]
        public void ParseXml_AcceptsAnXmlDeclarationBeforeTheRoot()
        {
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + Root + "<property name=\"Items\"><property name=\"Item1\" iskey=\"true\">"
                + Prop("Name", "group1") + "</property></property></XtraSerializer>";
            Assert.Equal("group1", LayoutXmlReader.ParseXml(xml)[0].Name);
        }

        [Theory]
        [InlineData("<Layout version=\"1.0\" application=\"DataLayoutControl\" />")]
        [InlineData("<XtraSerializer version=\"2.0\" application=\"DataLayoutControl\" />")]
        [InlineData("<XtraSerializer version=\"1.0\" application=\"LayoutControl\" />")]
        public void ParseXml_BadHeader_Throws(string xml)
        {
            // Each row breaks a different part of the header: the root element name, version 2.0,
            // or application LayoutControl.
            Assert.Throws<InvalidOccurrenceReportFormLayoutException>(() => LayoutXmlReader.ParseXml(xml));
        }

        [Fact]
        public void ParseXml_NoItemsGivesNull_NoNamedItemGivesEmpty()
        {
            // A document without an Items property gives null, not an empty list.
            Assert.Null(LayoutXmlReader.ParseXml(Root + Prop("Other", "x") + "</XtraSerializer>"));
            string noNamed = Root + "<property name=\"Items\"><property name=\"Item1\" iskey=\"true\">"
                + Prop("TypeName", "LayoutGroup") + "</property></property></XtraSerializer>";
            // An Items property whose only item has no Name gives an empty list.
            Assert.Empty(LayoutXmlReader.ParseXml(noNamed));
        }
    }
}
