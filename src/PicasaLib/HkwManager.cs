using System;
using System.Collections.Generic;
using System.IO;

namespace ObroTor.PicasaLib
{
	/// <summary>
	/// This class manages a Picasa Hierarchical Keywords file.
	/// </summary>
	public class HkwManager
	{
		/// <summary>
		/// The last absolute filename used by LoadFile or SaveAs.
		/// </summary>
		private string hkwFilename = null;

		/// <summary>
		/// The root node of the file's hierarchy.
		/// </summary>
		private HkwNode hkwRootNode = new HkwNode();

		/// <summary>
		/// Root node of the file's hierarchy.
		/// </summary>
		public HkwNode RootNode
		{
			get { return hkwRootNode; }
		}

		/// <summary>
		/// The absolute filename used by LoadFile or SaveAs.
		/// </summary>
		public string Filename
		{
			get { return hkwFilename; }
		}


		/// <summary>
		/// Get a list of all synonyms
		/// </summary>
		/// <returns>All synonyms as a string array</returns>
		public string[] AllSynonyms()
		{
			List<string> synonyms = new List<string>();

			hkwRootNode.Traverse(
				delegate(HkwNode hkwNode, object clientData)
				{
					if (hkwNode.IsSynonym && !synonyms.Contains(hkwNode.Name)) {
						synonyms.Add(hkwNode.Name);
					}
					return true;
				}, null);

			synonyms.Sort();
			return synonyms.ToArray();
		}


		/// <summary>
		/// Get a list of all keywords and categories (all keywords and categories)
		/// </summary>
		/// <returns>All keywords as a string array</returns>
		public string[] AllKeywordsAndCategories()
		{
			List<string> hkwNodeList = new List<string>();

			hkwRootNode.Traverse(
				delegate(HkwNode hkwNode, object clientData)
				{
					// Nodes without a name are left out of the list.
					if (! hkwNode.IsSynonym && !string.IsNullOrEmpty(hkwNode.Name) && ! hkwNodeList.Contains(hkwNode.Name)) {
						hkwNodeList.Add(hkwNode.Name);
					}
					return true;
				}, null);

			hkwNodeList.Sort();
			return hkwNodeList.ToArray();
		}


		/// <summary>
		/// Get all paths with the keyword
		/// </summary>
		/// <param name="keywordName">The keyword to search for. Unescaped! (use Escape())</param>
		/// <param name="withCategory">If true, the category names are included in the path, else not</param>
		/// <param name="separator">The separator string</param>
		/// <returns>All paths with the keyword as a string array</returns>
		public string[] KeywordPathsStrings(string keywordName, bool withCategory, string separator)
		{
			List<string> pathsStrings = new List<string>();

			foreach (string[] path in KeywordPaths(keywordName, withCategory)) { 
				pathsStrings.Add(string.Join(separator, path));
			}

			return pathsStrings.ToArray();
		}


		/// <summary>
		/// Get all paths with the keyword
		/// </summary>
		/// <param name="keywordName">The keyword to search for. Unescaped! (use Escape())</param>
		/// <param name="withCategory">If true, the category names are included in the path, else not</param>
		/// <returns>All paths with the keyword as a array of string array</returns>
		public string[][] KeywordPaths(string keywordName, bool withCategory)
		{
			List<string[]> paths = new List<string[]>();

			HkwNode[] hkwNodes = hkwRootNode.FindNodes(keywordName);
			if (hkwNodes.Length == 0) {
				// An unknown keyword still gives one path made of the keyword alone, never an
				// empty result.
				return new string[][] { new string[] { keywordName } };
			}

			foreach (HkwNode hkwNode in hkwNodes) {
				paths.Add(hkwNode.Path(withCategory));
			}

			return paths.ToArray();
		}


		/// <summary>
		/// Get hierarchy cloud for the keyword
		/// </summary>
		/// <param name="keywordName">The keyword to search for</param>
		/// <param name="withCategory">If true, the category names are included in the result, else not</param>
		/// <returns></returns>
		public HkwNode[] KeywordCloud(string keywordName, bool withCategory)
		{
			if (hkwRootNode == null) {
				// Root is empty
				if (keywordName != null && keywordName.Length > 0) {
					return new HkwNode[] { new HkwNode(keywordName, HkwNodeType.Category) };
				}
				else {
					// No keywordName passed
					return new HkwNode[0];
				}
			}

			// With no keyword given, the cloud is built from the whole tree.
			HkwNode[] allnodes = keywordName != null && keywordName.Length > 0 ? hkwRootNode.FindNodes(keywordName) : new HkwNode[] { hkwRootNode };
			List<HkwNode> keywordnodes = new List<HkwNode>();
			List<string> allreadyAddedKeywords = new List<string>();
			foreach (HkwNode hkwNode in allnodes) {
				foreach (HkwNode hnode in hkwNode.KeywordCloud(withCategory)) {
					// The same name can appear under several parents, so only the first node found
					// for each name is kept.
					if (!allreadyAddedKeywords.Contains(hnode.Name)) {
						allreadyAddedKeywords.Add(hnode.Name);
						keywordnodes.Add(hnode);
					}
				}
			}

			return keywordnodes.ToArray();
		}


		/// <summary>
		/// Get hierarchy cloud for the keyword
		/// </summary>
		/// <param name="keywordName">The keyword to search for</param>
		/// <param name="withCategory">If true, the category names are included in the result, else not</param>
		/// <returns></returns>
		public string[] KeywordCloudStrings(string keywordName, bool withCategory)
		{
			return HkwNode.ToStringArray(KeywordCloud(keywordName, withCategory));
		}

		/// <summary>
		/// Get hierarchy cloud for the keyword
		/// </summary>
		/// <param name="keywordName">The keyword to search for</param>
		/// <param name="withCategory">If true, the category names are included in the result, else not</param>
		/// <param name="separator">The separator string</param>
		/// <returns></returns>
		public string KeywordCloudString(string keywordName, bool withCategory, string separator)
		{
			return String.Join(separator, KeywordCloudStrings(keywordName, withCategory));
		}


		/// <summary>
		/// Load a hierarchical keywords file with the given filename.
		/// </summary>
		/// <param name="filename">The filename of the file to load</param>
		/// <returns>True if successful, else false</returns>
		public bool LoadFile(string filename)
		{
			return LoadFile(filename, false);
		}


		/// <summary>
		/// Merge children nodes 
		/// </summary>
		/// <param name="dstNode">The target</param>
		/// <param name="newNode">The node whichs children to merge</param>
		private void HkwMergeChildren(HkwNode dstNode, HkwNode newNode)
		{
			foreach (HkwNode hkwChild in newNode.Children) {
				HkwNode destNode = dstNode.FindChildNode(hkwChild);
				if (destNode != null) {
					// Child with same name allready extist, add its children
					HkwMergeChildren(destNode, hkwChild);
				}
				else {
					// Child not allready exists, add it
					dstNode.Add(hkwChild);
				}
			}
		}

		/// <summary>
		/// Load a hierarchical keywords file with the given filename.
		/// </summary>
		/// <param name="filename">The filename of the file to load</param>
		/// <param name="add">If true, the loaded data is added to the existing nodes</param>
		/// <returns>True if successful, else false</returns>
		public bool LoadFile(string filename, bool add)
		{
			if (filename == null || filename.Length == 0 || File.Exists(filename) == false) {
				return false;
			}

			HkwNode newRootNode = new HkwNode();
			Stack<HkwNode> nodeStack = new Stack<HkwNode>();
			Stack<int> indentStack = new Stack<int>();

			nodeStack.Push(newRootNode);
			// -1 sits below any real indent, which is always 0 or more, so any top-level line ends
			// up under the new root.
			indentStack.Push(-1);

			try {
				using (TextReader tr = new StreamReader(filename)) {
					string line;

					while ((line = tr.ReadLine()) != null) {
						line = line.TrimEnd();
						if (line.Length == 0) {
							// Skip empty line
							continue;
						}

						// Count indent
						int i = 0;
						// Spaces and tabs each count as one indent step. The line was trimmed at
						// the end and is not empty, so it ends in a non-blank character and this
						// loop stops before running past it.
						for (; line[i] == ' ' || line[i] == '\t'; i++) {
						}

						int indent = i;

						string startChar = "";
						if (line[i] == '{' || line[i] == '[') {
							startChar = line[i++].ToString();
						}

						string endChar = "";
						int j = line.Length - 1;
						if (line[j] == '}' || line[j] == ']') {
							endChar = line[j--].ToString();
						}

						// Lines with nothing between the brackets, such as "{}" or a lone "[",
						// leave j below i and are skipped.
						if (j >= i) {
							string keyword = line.Substring(i, j - i + 1);
							if (keyword != null && keyword.Length > 0) {
								// A synonym must be wrapped in matching braces and a category in
								// matching square brackets. A line with only the opening one is
								// dropped.
								if (startChar.Equals("{") && !endChar.Equals("}") || (startChar.Equals("[") && !endChar.Equals("]"))) {
									// Invalid line, skip it
									continue;
								}

								HkwNodeType nodeType = startChar.Equals("{") ? HkwNodeType.Synonym : startChar.Equals("[") ? HkwNodeType.Category : HkwNodeType.Keyword;

								// Check indent
								while (indentStack.Peek() >= 0 && indentStack.Peek() >= indent) {
									nodeStack.Pop();
									indentStack.Pop();
								}

								// Search child
								HkwNode hkwFoundChild = null;
								// A repeated name with the same type at the same level reuses the
								// existing node, so the lines indented under each copy are joined
								// under one node.
								foreach (HkwNode hkwChild in nodeStack.Peek().Children) {
									if (hkwChild.Name.Equals(keyword) && hkwChild.Type == nodeType) {
										// Equal node found
										hkwFoundChild = hkwChild;
										break;
									}
								}

								if (hkwFoundChild == null) {
									// Not found - add new child
									hkwFoundChild = nodeStack.Peek().Add(keyword, nodeType);
								}

								if (indent > indentStack.Peek()) {
									// Indent larger then the last - push new node
									nodeStack.Push(hkwFoundChild);
									indentStack.Push(indent);
								}
							}
						}
					}
				} // using
			}
			catch {
				return false;
			}

			// In add mode, children are merged by name into the current tree, and the filename
			// still points to the file loaded before.
			if (add) {
				HkwMergeChildren(hkwRootNode, newRootNode);
			}
			else {
				hkwRootNode = newRootNode;
				hkwFilename = filename;
			}

			hkwRootNode.Sort();

			return true;
		}


		/// <summary>
		/// Save a hierarchical keywords file to the file loaded last time LoadFile was successful. Use SaveAs to save to a new file.
		/// </summary>
		/// <returns>True if successful, else false</returns>
		public bool Save()
		{
			// Before any successful load or save the filename is null, so the writer throws and
			// this returns false.
			return SaveAs(hkwFilename);
		}


		/// <summary>
		/// Write all HkwNode children as lines to the given TextWriter.
		/// </summary>
		/// <param name="tw">The TextWriter to write the lines to</param>
		/// <param name="indent">Amount of indents for the descendents</param>
		/// <param name="hkwNode">The HkwNode to write the children to the TextWriter</param>
		private bool WriteChildren(TextWriter tw, int indent, HkwNode hkwNode)
		{
			// One tab is written per depth level, and LoadFile reads tabs as indent, so a saved
			// file loads back with the same nesting.
			tw.WriteLine("{0}{1}", new string('\t', indent), hkwNode.FullName);

			foreach (HkwNode child in hkwNode.Children) {
				WriteChildren(tw, indent + 1, child);
			}

			return true;
		}


		/// <summary>
		/// Save a hierarchical keywords file to a file with the given filename.
		/// </summary>
		/// <param name="filename">The filename to save the file to</param>
		/// <returns>True if successful, else false</returns>
		public bool SaveAs(string filename)
		{ 
			try {
				using (TextWriter tw = new StreamWriter(filename)) {
					hkwRootNode.Sort();

					// The root itself is never written, so its children start at indent 0 and a
					// loaded file gets the same top level back.
					foreach (HkwNode hkwNode in hkwRootNode.Children) { 
						WriteChildren(tw, 0, hkwNode);
					}
				}
			}
			catch {
				return false;
			}

			// The filename is updated only after a successful write, so a failed SaveAs leaves
			// Save targeting the earlier file.
			hkwFilename = filename;
			return true;
		}
	}
}
