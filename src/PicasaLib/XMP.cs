using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Globalization;

namespace ObroTor.PicasaLib
{
	/// <summary>
	/// A tagged face as read from the XMP regions. The default constructor leaves Name null; faces
	/// built by XMP.Faces always get a non-null name, "" when no person is given.
	/// </summary>
	public class XmpFace
	{
		private RectangleF rect;
		private string name;

			
		/// <summary>
		/// Initializes a new instance of the XmpFace class.
		/// </summary>
		public XmpFace()
		{
			name = null;
			Rect = new RectangleF();
		}

		/// <summary>
		/// Initializes a new instance of the XmpFace class.
		/// </summary>
		/// <param name="name">Name of the person</param>
		/// <param name="rect">Rectangle of the face</param>
		public XmpFace(string name, RectangleF rect)
		{
			this.name = name;
			this.rect = rect;
		}

		/// <summary>
		/// A rectangle of floats (between 0 and 1).
		/// 
		/// Left: Distance from left border to face
		/// Top: Distance from bottom to face
		/// Width: Width of face
		/// Height: Height of face
		/// </summary>
		public RectangleF Rect
		{
			get { return rect; }
			set { rect = value; }
		}

		/// <summary>
		/// The name of the face
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}


		/// <summary>
		/// Get a string representing this object
		/// </summary>
		/// <returns>A string</returns>
		public override string ToString()
		{
			// A null or empty name shows as "<NULL>", so an unnamed face still prints, e.g.
			// "<NULL> (0.25, 0.1, 0.5, 0.4)".
			return (string.IsNullOrEmpty(name) ? "<NULL>" : name) + " (" + RectStr + ")";
		}


		/// <summary>
		/// Return the string value of Rect as a string.
		/// </summary>
		public string RectStr
		{
			get
			{
				// The invariant culture keeps '.' as the decimal sign, so the result splits into
				// exactly four parts on ',' and parses the way XMP.Faces reads a rectangle.
				return String.Format (CultureInfo.InvariantCulture,
					"{0}, {1}, {2}, {3}",
					rect.X,
					rect.Y,
					rect.Width,
					rect.Height
				);
			}
		}
	}




		/// <summary>
		/// The multi-lingual text storage. 
		/// 
		/// These is just a simple hash map with en additional hepler method Default.
		/// 
		/// The key "x-default" is the default and has the role as language "".
		/// </summary>
		public class XmpLangString
		{
			private Dictionary<string, string> strings = new Dictionary<string, string>();

			/// <summary>
			/// Add a new string for the language
			/// </summary>
			/// <param name="lang">The language</param>
			/// <param name="text">The text for the language</param>
			public void Add(string lang, string text)
			{
				// The first text for a language wins; a later duplicate is ignored, not an error.
				// A null language throws ArgumentNullException from the dictionary.
				if (!strings.ContainsKey(lang)) {
					strings.Add(lang, text);
				}
			}

			/// <summary>
			/// Get the text for the given language
			/// </summary>
			public string this[string lang]
			{
				get
				{
					if (!strings.ContainsKey(lang)) {
						// A missing language gives "" rather than null, so callers cannot tell a
						// missing language from an empty text.
						return "";
					}
					return strings[lang];
				}
			}

			/// <summary>
			/// Get the default text for this language.
			/// </summary>
			public string Default
			{
				// Return the "x-default" without any language tag
				get
				{
					// The order is "x-default", then the untagged "", then whichever key the
					// dictionary enumerates first; "" only when there are no strings at all.
					if (strings.ContainsKey("x-default")) {
						return strings["x-default"];
					}
					else if (strings.ContainsKey("")) {
						return strings[""];
					}
					else if (strings.Count > 0) {
						foreach (string lang in strings.Keys) {
							return strings[lang];
						}
					}

					return "";
				}
			}

			/// <summary>
			/// Gets the number of translated strings.
			/// </summary>
			public int Count
			{
				get { return strings.Count;  }
			}

			/// <summary>
			/// Gets an array of supported languages.
			/// </summary>
			public string[] Languages
			{ 
				get
				{
					// A copy of the keys, so changing the array does not change this object.
					return new List<string>(strings.Keys).ToArray();
				} 
			}
		}




	/// <summary>
	/// Reads the XMP data of a picture (or of its XMP sidecar file).
	/// </summary>
	public class XMP
	{
		/// <summary>
		/// The XML object of the XMP data
		/// </summary>
		private XmlDocument xmlDoc = null;

		/// <summary>
		/// The XML name space manager
		/// </summary>
		private XmlNamespaceManager nsMgr;

		/// <summary>
		/// The absolute filename
		/// </summary>
		private string filename = null;


		/// <summary>
		/// Gets the XML document of the current instance
		/// </summary>
		public XmlDocument XmlDoc
		{
			get { return xmlDoc; }
		}

		/// <summary>
		/// Gets the absolute filename of the loaded file
		/// </summary>
		public string Filename
		{
			get { return filename; }
		}


		/// <summary>
		/// Load the file specified by the filePath
		/// </summary>
		/// <param name="filePath">The file to load</param>
		/// <returns>True if successful</returns>
		public bool LoadFile(string filePath)
		{
			try
			{
				// Cleared first, so after a failed load every property returns its empty value
				// instead of data from an earlier file.
				xmlDoc = null;

				// Check for XMP File
				string changedFilePath = Path.ChangeExtension(filePath, ".xmp");
				// A sidecar file wins over XMP embedded in the picture, e.g. "a.jpg" reads "a.xmp"
				// if that exists. For an ".xmp" path the changed path is the same path.
				if (File.Exists(changedFilePath))
				{
					filePath = changedFilePath;
				}

				// Read XMP from file
				string xmpString = ReadXmpString(filePath);
				// No complete packet found, or the file could not be read.
				if (string.IsNullOrEmpty(xmpString)) {
					return false;
				}

				// Create XML document and name space manager
				xmlDoc = new XmlDocument();
				// With no resolver, external DTDs and entities are not fetched while parsing.
				xmlDoc.XmlResolver = null;
				nsMgr = new XmlNamespaceManager(xmlDoc.NameTable);

				// Load the XMP
				xmlDoc.LoadXml(xmpString);

				// Setup all required name spaces
				nsMgr.AddNamespace("xml", "http://www.w3.org/XML/1998/namespace");
				nsMgr.AddNamespace("rdf", "http://www.w3.org/1999/02/22-rdf-syntax-ns#");
				nsMgr.AddNamespace("exif", "http://ns.adobe.com/exif/1.0/");
				nsMgr.AddNamespace("x", "adobe:ns:meta/");
				nsMgr.AddNamespace("xap", "http://ns.adobe.com/xap/1.0/");
				// Both prefixes are bound to the same namespace URI, so queries written with
				// either select the same elements.
				nsMgr.AddNamespace("xmp", "http://ns.adobe.com/xap/1.0/");
				nsMgr.AddNamespace("tiff", "http://ns.adobe.com/tiff/1.0/");
				nsMgr.AddNamespace("dc", "http://purl.org/dc/elements/1.1/");
				nsMgr.AddNamespace("MicrosoftPhoto", "http://ns.microsoft.com/photo/1.0/");
				nsMgr.AddNamespace("MP", "http://ns.microsoft.com/photo/1.2/");
				nsMgr.AddNamespace("MPRI", "http://ns.microsoft.com/photo/1.2/t/RegionInfo#");
				nsMgr.AddNamespace("MPReg", "http://ns.microsoft.com/photo/1.2/t/Region#");
				nsMgr.AddNamespace("ObroTorPicasa", "http://ns.vendor.example/ObroTorPicasa/1.0/");
				nsMgr.AddNamespace("ObroTorPicasaFaceInfo", "http://ns.vendor.example/ObroTorPicasa/1.0/t/ObroTorPicasaInfo#");
			}
			catch
			{
				// Malformed XML and I/O errors both end here. The filename keeps its previous
				// value because it is set only after success.
				xmlDoc = null;
				return false;
			}

			// This is the path actually read, which is the sidecar when one exists.
			this.filename = filePath;

			return true;
		}


		/// <summary>
		/// Get all tagged faces as an array
		/// </summary>
		public XmpFace[] Faces
		{
			get
			{
				if (xmlDoc == null) {
					return new XmpFace[0];
				}

				// The descendant axis finds region lists anywhere in the document, and in document
				// order.
				XmlNodeList selectNodes = xmlDoc.SelectNodes("descendant::MPRI:Regions/rdf:Bag/rdf:li", nsMgr);

				if (selectNodes == null) {
					return new XmpFace[0];
				}

				List<XmpFace> facesList = new List<XmpFace>();

				foreach (XmlNode node in selectNodes) {
					XmlNode person = node.SelectSingleNode("descendant::MPReg:PersonDisplayName", nsMgr);
					XmlNode rectangle = node.SelectSingleNode("descendant::MPReg:Rectangle", nsMgr);

					// A region without rectangle text is skipped. A missing or empty person name
					// still gives a face, with Name "".
					if (rectangle != null && rectangle.InnerText != null && rectangle.InnerText.Length > 0) {
						XmpFace face = new XmpFace();

						face.Name = person == null || person.InnerText == null || person.InnerText.Length == 0 ? "" : person.InnerText;

						string[] f = rectangle.InnerText.Split(',');

						float x, y, w, h;
						// The rectangle needs exactly four comma-separated numbers in invariant
						// format, e.g. "0.25, 0.1, 0.5, 0.4" gives X 0.25, Y 0.1, W 0.5, H 0.4.
						// Any other count or an unparsable number drops the whole face. The values
						// are not range-checked.
						if (f.Length == 4
							&& float.TryParse(f[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
							&& float.TryParse(f[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)
							&& float.TryParse(f[2], NumberStyles.Float, CultureInfo.InvariantCulture, out w)
							&& float.TryParse(f[3], NumberStyles.Float, CultureInfo.InvariantCulture, out h)
						) {
							face.Rect = new RectangleF(x, y, w, h);
							facesList.Add(face);
						}
					}
				}

				return facesList.ToArray();
			}
		}


		/// <summary>
		/// Get the strings of a bag of strings
		/// </summary>
		/// <param name="forNode">The parent node of the bag (the xmp element)</param>
		/// <returns>The strings found</returns>
		private string[] GetStrings(XmlNode forNode)
		{
			List<string> tags = new List<string>();
			if (forNode != null) {
				// This is relative to the node, so only an rdf:Bag directly under it counts. An
				// rdf:Seq or rdf:Alt there gives no strings.
				XmlNodeList bags = forNode.SelectNodes("rdf:Bag/rdf:li", nsMgr);
				if (bags != null) {
					foreach (XmlNode node in bags) {
						tags.Add(node.InnerText);
					}
				}
			}

			return tags.ToArray();
		}


		/// <summary>
		/// Get the lang/string pairs from a language alt
		/// </summary>
		/// <param name="forNode">The parent node of the alt (the xmp element)</param>
		/// <returns>The language and string pairs</returns>
		private XmpLangString GetLangString(XmlNode forNode)
		{
			XmpLangString langText = new XmpLangString();
			if (forNode != null) { 
				// Only an rdf:Alt directly under the node is read. Duplicate languages keep their
				// first text.
				XmlNodeList alts = forNode.SelectNodes("rdf:Alt/rdf:li", nsMgr);

				if (alts != null) {
					foreach (XmlNode node in alts) {
						string lang = node.Attributes["lang", "http://www.w3.org/XML/1998/namespace"].Value;
						string text = node.InnerText;
				
						langText.Add(lang, text);
					}
				}
			}

			return langText;
		}


		/// <summary>
		/// Get the text of a node
		/// </summary>
		/// <param name="forNode">The xmp element</param>
		/// <returns>The inner text of the node or null if there is no node</returns>
		private string GetString(XmlNode forNode)
		{
			if (forNode == null) {
				// Callers get null when the document lacks the element, but TIFF_Artist gives ""
				// when nothing is loaded, so both must be handled.
				return null;
			}

			return forNode.InnerText;
		}

		/// <summary>
		/// Get the DC title (that belongs the file)
		/// </summary>
		public XmpLangString DC_Title
		{
			get
			{
				if (xmlDoc != null) {
					// If several dc:title elements exist, only the first in document order is
					// used.
					return GetLangString(xmlDoc.SelectSingleNode("descendant::dc:title", nsMgr));
				}
				return new XmpLangString();

			}
		}

		/// <summary>
		/// Get the DC description
		/// </summary>
		public XmpLangString DC_Description
		{
			get
			{
				if (xmlDoc != null) {
					return GetLangString(xmlDoc.SelectSingleNode("descendant::dc:description", nsMgr));
				}
				return new XmpLangString();
			}
		}


		/// <summary>
		/// Get the DC subjects
		/// </summary>
		public string[] DC_Subject
		{
			get
			{
				if (xmlDoc != null) {
					return GetStrings(xmlDoc.SelectSingleNode("descendant::dc:subject", nsMgr));
				}
				return new string[0];
			}
		}

		
		/// <summary>
		/// Get the creator (artist)
		/// </summary>
		public string TIFF_Artist
		{ 
			get
			{
				if (xmlDoc != null) {
					return GetString(xmlDoc.SelectSingleNode("descendant::tiff:Artist", nsMgr));
				}
				return "";
			}
		}


		/// <summary>
		/// Gets the rating.
		/// </summary>
		public int Rating
		{
			get
			{
				// -1 stands for no rating and for text that is not an integer. A stored rating of
				// -1 gives the same value.
				int rating = -1;

				if (xmlDoc != null) {
					// xmp or xap ?
					XmlNode node = xmlDoc.SelectSingleNode("descendant::xmp:Rating", nsMgr);
					if (node == null) {
						node = xmlDoc.SelectSingleNode("descendant::xap:Rating", nsMgr);
					}

					if (node != null) {
						try {
							// XmlConvert throws FormatException or OverflowException for bad text,
							// and these are caught below.
							rating = XmlConvert.ToInt32(node.InnerText);
						}
						catch {
							rating = -1;
						}
					}
				}

				return rating;
			}
		}


		/// <summary>
		/// Check for the availability of XMP data
		/// </summary>
		/// <param name="filePath">The absolute filename (path) to the picture. It is allowed to include either the JPEG extension or the XMP extension</param>
		/// <returns>True if XMP data found, else false</returns>
		public static bool HasXmpData(string filePath)
		{
			// Only the given path is checked. Unlike LoadFile, it does not look for an ".xmp"
			// sidecar.
			return ReadXmpString(filePath) != null;
		}


		/// <summary>
		/// Read the XMP string from a file
		/// </summary>
		/// <param name="filePath">The absolute filename (path) to the picture. It is allowed to include either the JPEG extension or the XMP extension</param>
		/// <returns>The XMP string or null if error</returns>
		static public string ReadXmpString(string filePath)
		{
			// A null or empty path also gives false here, so it returns null without throwing.
			if (!File.Exists(filePath)) {
				return null;
			}

			// According to the specifications the packet wrapper must be separated by the string xpacket
			// This precondition allows to minimize the search overhead by searching for this string while reading the file
			string xmp = null;

			string beginString = "<?xpacket begin=";
			// Matches end='w' or end="r" with either quote and any case. The text up to and
			// including this terminator is kept.
			Regex termination = new Regex(@"<\?xpacket\s+end=['""][wr]['""]\?>", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

			try {
				StringBuilder xmpBuilder = new StringBuilder();

				// Picture bytes that are not valid UTF-8 decode to replacement characters. The
				// ASCII markers of the packet are unaffected.
				using (StreamReader reader = new StreamReader(filePath, Encoding.UTF8)) {
					char[] buf = new char[65536];

					// Carries the last characters of a chunk into the next, so a begin marker
					// split across two 65536-character reads is still found.
					string keep = "";
					int read;
					while ((read = reader.Read(buf, 0, buf.Length)) > 0) {
						string str = keep + new string(buf, 0, read);
						// The builder stays empty until the begin marker is seen. After that,
						// every chunk is appended whole.
						if (xmpBuilder.Length <= 0) {
							// still not found
							int i = str.IndexOf(beginString, StringComparison.InvariantCultureIgnoreCase);
							if (i >= 0) {
								xmpBuilder.Append(str, i, str.Length - i);
								keep = "";
							}
							else {
								// Keep the last characters in the length of the begin string
								keep = str.Length >= beginString.Length ? str.Substring(str.Length - beginString.Length, beginString.Length) : str;
							}
						}
						else {
							xmpBuilder.Append(str);
						}

						if (xmpBuilder.Length > 0) {
							// Already found, so search for termination
							string s = xmpBuilder.ToString();

							// Search for termination
							Match m = termination.Match(s);
							// The packet is complete only when the terminator is found. Without
							// one, the loop reads to the end of the file and the method returns
							// null.
							if (m.Success) {
								// Found the termination
								// Cut of string behind the termination
								xmp = s.Substring(0, m.Index) + m.Groups[0].Value;

								// Reset the builder
								xmpBuilder.Length = 0;

								// Filter all empty lines to speed up the process of XML parsing
								string[] sep = new string[] { "\r\n", "\r", "\n" };
								// Whitespace-only lines, such as the packet padding, are dropped.
								// The other lines are rejoined with Environment.NewLine.
								string[] lines = xmp.Split(sep, StringSplitOptions.RemoveEmptyEntries);
								// No search for begin string required as we have already a fully contained XMP part in xmp
								for (int i = 0; i < lines.Length; i++) {
									string line = lines[i];
									if (line.Trim().Length > 0) {
										// Filter all empty lines
										xmpBuilder.AppendLine(line);
									}
								}

								// Get the full xmp
								xmp = xmpBuilder.ToString();

								// Done
								break;
							}
						}
					}
				}
			}
			catch {
				// Read errors give null, the same as a file with no packet.
				return null;
			}

			return xmp;
		}
	}
}
