/*
 * Checks how XMP metadata is read for a JPEG: first from tags embedded in the picture itself, then
 * from a .xmp sidecar file with the same base name beside it. Each test makes a fresh folder and
 * picture, and reads the result through a new XMP object.
 */
using System.IO;
using ObroTor.PicasaLib;
using Xunit;

namespace ZenroNo.Tests
{
    public class XmpTests
    {
        [Fact]
        public void ReadsFacesSubjectsAndRatingOfAPicture()
        {
            // The new JPEG carries no XMP: LoadFile returns false, no faces are read and Rating is
            // -1.
            string picture = Path.Combine(TestData.NewFolder(), "p.jpg");
            TestData.Jpeg(picture);
            XMP xmp = new XMP();
            Assert.False(xmp.LoadFile(picture));
            Assert.Empty(xmp.Faces);
            Assert.Equal(-1, xmp.Rating);

            // exiftool edits the file in place. It writes one named face region as x, y, width and
            // height fractions, two subjects, a rating and an artist.
            TestData.Run(TestData.Exiftool, "-overwrite_original \"-xmp-mp:RegionPersonDisplayName=Ann\" \"-xmp-mp:RegionRectangle=0.1, 0.2, 0.3, 0.4\" -xmp-dc:Subject=Sea -xmp-dc:Subject=Sun -xmp-xmp:Rating=4 -xmp-tiff:Artist=Bea " + picture);
            Assert.True(xmp.LoadFile(picture));
            XmpFace face = Assert.Single(xmp.Faces);
            Assert.Equal("Ann", face.Name);
            Assert.Equal(new System.Drawing.RectangleF(0.1f, 0.2f, 0.3f, 0.4f), face.Rect);
            Assert.Equal(new[] { "Sea", "Sun" }, xmp.DC_Subject);
            Assert.Equal(4, xmp.Rating);
            Assert.Equal("Bea", xmp.TIFF_Artist);
        }

        [Fact]
        public void ASidecarFileIsReadInsteadOfThePicture()
        {
            string folder = TestData.NewFolder();
            string picture = Path.Combine(folder, "p.jpg");
            TestData.Jpeg(picture);
            // The sidecar binds the region, subject and rating namespaces under its own prefixes,
            // and ends with bytes after the closing packet marker.
            File.WriteAllText(Path.Combine(folder, "p.xmp"),
                "<?xpacket begin='' id='W5M0MpCehiHzreSzNTczkc9d'?>\n\n" +
                "<x:xmpmeta xmlns:x='adobe:ns:meta/'><rdf:RDF xmlns:rdf='http://www.w3.org/1999/02/22-rdf-syntax-ns#'>\n" +
                "<rdf:Description rdf:about='' xmlns:MP='http://ns.microsoft.com/photo/1.2/' xmlns:MPRI='http://ns.microsoft.com/photo/1.2/t/RegionInfo#'" +
                " xmlns:MPReg='http://ns.microsoft.com/photo/1.2/t/Region#' xmlns:dc='http://purl.org/dc/elements/1.1/' xmlns:xap='http://ns.adobe.com/xap/1.0/'>\n" +
                "<MP:RegionInfo rdf:parseType='Resource'><MPRI:Regions><rdf:Bag>\n" +
                "<rdf:li rdf:parseType='Resource'><MPReg:PersonDisplayName>Zoe</MPReg:PersonDisplayName><MPReg:Rectangle>0.5, 0.5, 0.25, 0.25</MPReg:Rectangle></rdf:li>\n" +
                "<rdf:li rdf:parseType='Resource'><MPReg:Rectangle>0.1, 0.1, 0.2</MPReg:Rectangle></rdf:li>\n" +
                "<rdf:li rdf:parseType='Resource'><MPReg:Rectangle>0.7, 0.1, 0.2, 0.2</MPReg:Rectangle></rdf:li>\n" +
                "</rdf:Bag></MPRI:Regions></MP:RegionInfo>\n" +
                "<dc:subject><rdf:Bag><rdf:li>Beach</rdf:li></rdf:Bag></dc:subject><xap:Rating>2</xap:Rating>\n" +
                "</rdf:Description></rdf:RDF></x:xmpmeta>\n<?xpacket end='w'?>trailing bytes");

            XMP xmp = new XMP();
            // Loading the picture succeeds from the sidecar, and Filename then names the .xmp
            // file.
            Assert.True(xmp.LoadFile(picture));
            Assert.Equal(Path.Combine(folder, "p.xmp"), xmp.Filename);
            // a rectangle without four numbers is no face; a face without a name has the name ""
            Assert.Equal(new[] { "Zoe", "" }, System.Array.ConvertAll(xmp.Faces, f => f.Name));
            Assert.Equal(new[] { "Beach" }, xmp.DC_Subject);
            // The rating comes from xap:Rating in the sidecar.
            Assert.Equal(2, xmp.Rating);
        }
    }
}
