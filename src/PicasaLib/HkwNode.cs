using System;
using System.Collections.Generic;
using System.Collections;

namespace ObroTor.PicasaLib
{
    /// <summary>
    /// This class implements a node in a Google Picasa tag hierarchy
    /// </summary>
    public class HkwNode : ICloneable
    {
        /// <summary>
        /// Traverse method prototype
        /// </summary>
        /// <param name="hkwNode">The current HkwNode</param>
        /// <param name="clientData">The client data paramter passed to Travers</param>
        /// <returns>Return false to stop the traversal, else return true</returns>
        public delegate bool TraverseMethod(HkwNode hkwNode, object clientData);


        /// <summary>
        /// The name (tag) of this node
        /// </summary>
        private string name;
        /// <summary>
        /// The node type: Keyword, Category or Synonym
        /// </summary>
        private HkwNodeType nodeType;
        /// <summary>
        /// The parent node for this node
        /// </summary>
        private HkwNode parent;
        /// <summary>
        /// The children for this node
        /// </summary>
        private List<HkwNode> children;

        /// <summary>
        /// The name (tag) of this node
        /// </summary>
        public string Name
        {
            get => name;
            set => name = value;
        }

        /// <summary>
        /// The node type: Keyword, Category or Synonym
        /// </summary>
        public HkwNodeType Type
        {
            get => nodeType;
            set => nodeType = value;
        }

        /// <summary>
        /// Is this node is a synonym?
        /// </summary>
        public bool IsSynonym => nodeType == HkwNodeType.Synonym;

        /// <summary>
        /// Is this node is a category?
        /// </summary>
        public bool IsCategory => nodeType == HkwNodeType.Category;

        /// <summary>
        /// Is this node is a keyword?
        /// </summary>
        public bool IsKeyword => nodeType == HkwNodeType.Keyword;

        /// <summary>
        /// Is this node the root node (has no parent)?
        /// </summary>
        public bool IsRoot => parent == null;

        /// <summary>
        /// The parent node for this node
        /// </summary>
        public HkwNode Parent
        {
            get => parent;
            set => parent = value;
        }

        /// <summary>
        /// The children for this node
        /// </summary>
        public List<HkwNode> Children
        {
            get => children;
            set => children = value;
        }

        /// <summary>
        /// Does this node have any children?
        /// </summary>
        /// <returns>True if this node has one or more children</returns>
        public bool HasChildren => Children.Count > 0;

        /// <summary>
        /// Initializes a new instance of the HkwNode class.
        /// </summary>
        public HkwNode()
        {
            // A node built here has no name and no parent, which is the shape of a root: IsRoot is
            // true and Path and FindNode skip nameless nodes. Children starts empty and is never
            // null, so the walks below can read it directly.
            name = null;
            parent = null;
            nodeType = HkwNodeType.Keyword;
            children = new List<HkwNode>();
        }

        /// <summary>
        /// Initializes a new instance of the HkwNode class.
        /// </summary>
        /// <param name="another">Another HkwNode to copy</param>
        public HkwNode(HkwNode another)
        {
            // Children are copied recursively and re-parented to the copy, but the parent
            // reference is taken over as is. The copy points at the same parent, while that
            // parent's Children list does not hold the copy. DeepClone instead yields a detached
            // root.
            name = another.Name;
            nodeType = another.Type;
            parent = another.Parent;
            children = new List<HkwNode>(another.Children.Count);
            foreach (HkwNode otherChild in another.Children) {
                HkwNode child = new HkwNode(otherChild);
                child.Parent = this;
                children.Add(child);
            }
        }

        /// <summary>
        /// Initializes a new instance of the HkwNode class.
        /// </summary>
        /// <param name="name">The name of the node</param>
        /// <param name="nodeType">The node type of the node</param>
        public HkwNode(string name, HkwNodeType nodeType) : this()
        {
            this.name = name;
            this.nodeType = nodeType;
        }

        /// <summary>
        /// Add a new node to the children of this instance.
        /// </summary>
        /// <param name="name">The name of the node</param>
        /// <param name="nodeType">The node type of the node</param>
        /// <returns></returns>
        public HkwNode Add(string name, HkwNodeType nodeType)
        {
            // Returns the new child so a caller can go on adding to it.
            return Add(new HkwNode(name, nodeType));
        }


        /// <summary>
        /// Add a node to the children of this instance.
        /// </summary>
        /// <param name="hkwChild">Construct a new instance with new, assign the values and pass it as hkwChild</param>
        /// <returns></returns>
        public HkwNode Add(HkwNode hkwChild)
        {
            // The child is not taken out of an earlier parent's Children. To move a node, call
            // Remove on it first; otherwise it is listed under two parents while Parent names only
            // this one.
            Children.Add(hkwChild);
            hkwChild.Parent = this;
            return hkwChild;
        }


        /// <summary>
        /// Removes this instance from its parent.
        /// </summary>
        /// <returns></returns>
        public HkwNode Remove()
        {
            // A node without a parent is left untouched, so calling Remove twice does nothing
            // more. Returning the node lets it be passed straight to Add on a new parent.
            if (Parent != null) {
                Parent.Children.Remove(this);
                Parent = null;
            }

            return this;
        }


        /// <summary>
        /// Remove all synonyms
        /// </summary>
        public void RemoveSynonyms()
        {
            // Iterates over a snapshot because Remove edits Children, and enumerating the live
            // list while removing would throw InvalidOperationException. Only direct children are
            // checked; synonyms deeper down stay.
            List<HkwNode> children = new List<HkwNode>(Children);
            foreach (HkwNode child in children) { 
                if (child.IsSynonym) {
                    child.Remove();
                }
            }
        }

        /// <summary>
        /// Traverse internal implementation
        /// </summary>
        /// <param name="hkwNode">The current node</param>
        /// <param name="traverseMethod">The traverse method</param>
        /// <param name="clientData">The client/user paramter</param>
        /// <returns>False if the traversal was canceled by the traverseMethod, else true</returns>
        private bool Traverse(HkwNode hkwNode, TraverseMethod traverseMethod, object clientData)
        {
            // Depth-first, pre-order: a node is visited before its children, and the start node is
            // the first call.
            if (traverseMethod(hkwNode, clientData) == false) {
                // End traversal
                return false;
            }

            foreach (HkwNode child in hkwNode.Children) {
                // A false from any call stops the whole walk, so remaining siblings and the rest
                // of every ancestor's children are skipped too.
                if (Traverse(child, traverseMethod, clientData) == false) {
                    // Previous Traverse call canceled, so cancel all other too
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Traverse all nodes below this node.
        /// </summary>
        /// <param name="traverseMethod">The method that is called for each node</param>
        /// <param name="clientData">A client/user parameter passed to traverseMethod</param>
        public void Traverse(TraverseMethod traverseMethod, object clientData)
        {
            // The result of the walk is dropped, so callers cannot tell whether it ran to the end.
            Traverse(this, traverseMethod, clientData);
        }


        /// <summary>
        /// Find the node with the key
        /// </summary>
        /// <param name="hkwNode">The parent node</param>
        /// <param name="name">The name (tag) of the node to find</param>
        /// <returns>The found HkwNode or null if not found</returns>
        private HkwNode FindNode(HkwNode hkwNode, string name)
        {
            // Nameless nodes, such as a root, never match. string.Equals is ordinal and
            // case-sensitive, so "anna" does not find "Anna". The start node is included and the
            // first hit in pre-order is returned.
            if (hkwNode.Name != null && hkwNode.Name.Equals(name)) {
                return hkwNode;
            }

            HkwNode foundNode = null;
            foreach (HkwNode otherNode in hkwNode.Children) {
                if ((foundNode = FindNode(otherNode, name)) != null) {
                    return foundNode;
                }
            }

            // Nothing found
            return null;
        }


        /// <summary>
        /// Find a direct child node with the same name and type as findNode.
        /// </summary>
        /// <param name="findNode"></param>
        /// <returns></returns>
        public HkwNode FindChildNode(HkwNode findNode)
        {
            foreach (HkwNode node in Children) {
                // Only direct children are compared, by name and by type, so a keyword and a
                // synonym with the same name do not match. Every child needs a non-null Name here,
                // as Equals is called on it.
                if (node.Name.Equals(findNode.Name) && node.nodeType == findNode.nodeType) {
                    return node;
                }
            }

            return null;
        }


        /// <summary>
        /// Find all nodes with the name
        /// </summary>
        /// <param name="hkwNode">The parent node</param>
        /// <param name="name">The name (tag) of the node to find</param>
        /// <returns>The found HkwNode instances as an array of HkwNode or empty array if not found</returns>
        private HkwNode[] FindNodes(HkwNode hkwNode, string name)
        {
            List<HkwNode> hkwFoundNodes = new List<HkwNode>();

            // Unlike FindNode, every match is collected in pre-order, and the subtree of a
            // matching node is still searched.
            if (hkwNode.Name != null && hkwNode.Name.Equals(name)) {
                hkwFoundNodes.Add(hkwNode);
            }

            foreach (HkwNode hkw in hkwNode.Children) {
                hkwFoundNodes.AddRange(FindNodes(hkw, name));
            }

            return hkwFoundNodes.ToArray();
        }


        /// <summary>
        /// Find a node with the name (tag) in nodes below this instance.
        /// </summary>
        /// <param name="name">The name/tag to search for</param>
        /// <returns>The found HkwNode or null if not found</returns>
        public HkwNode FindNode(string name)
        {
            return FindNode(this, name);
        }

        /// <summary>
        /// Find a nodes with the name (tag) in nodes below this instance.
        /// </summary>
        /// <param name="name">The name/tag to search for</param>
        /// <returns>The found HkwNode's as an array or an empty array if not found</returns>
        public HkwNode[] FindNodes(string name)
        {
            return FindNodes(this, name);
        }


        /// <summary>
        /// Get the root node for this node, also when this node is a child of a child.
        /// </summary>
        /// <returns>The root node for this node's hierarchy</returns>
        public HkwNode GetRoot()
        {
            HkwNode hkwNode = this;

            // Follows Parent links until one is null; a node without a parent returns itself.
            while (! hkwNode.IsRoot) {
                hkwNode = hkwNode.Parent;
            }

            return hkwNode;
        }


        /// <summary>
        /// Build the path to this node
        /// </summary>
        /// <param name="withCategory">If true, the category nodes are included in the path, else not</param>
        /// <returns>Array of node names (tags) build up the path to this node excepting the root node</returns>
        public string[] Path(bool withCategory)
        {
            List<string> path = new List<string>();

            // Walks upward and stops at the first node without a name or without a parent, so a
            // nameless root never appears. Synonyms are kept; categories, this node included, are
            // dropped unless withCategory is set. For root > [People] > Family > Anna, Anna gives
            // People, Family, Anna with categories and Family, Anna without.
            for (HkwNode hkwNode = this; hkwNode != null && hkwNode.Name != null; hkwNode = hkwNode.Parent) {
                if (withCategory || ! hkwNode.IsCategory) {
                    path.Add(hkwNode.Name);
                }
            }

            // Names were collected leaf first, so reversing puts the top-most name first.
            path.Reverse();
            return path.ToArray();
        }


        public string Path(string separator, bool withCategory)
        {
            return String.Join(separator, Path(withCategory));
        }

        /// <summary>
        /// Build the path to this node, separate the node names (tags) with separator
        /// </summary>
        /// <param name="separator">The separator as string</param>
        /// <returns>The path build up by the node names (tags) to this node excepting the root node</returns>
        public string Path(string separator)
        {
            // Categories are always left out here; with separator "/" the example above gives
            // "Family/Anna".
            return String.Join(separator, Path(false));
        }


        /// <summary>
        /// Create a list with the synonyms for this node.
        /// A node is regarded as a synonym for this node if it is a direct child of type synonym.
        /// </summary>
        /// <returns>Te synonyms as an HkwNode array</returns>
        public HkwNode[] ChildSynonyms()
        {
            List<HkwNode> synonyms = new List<HkwNode>();

            foreach (HkwNode child in Children) {
                if (child.IsSynonym) {
                    synonyms.Add(child);
                }
            }

            return synonyms.ToArray();
        }


        /// <summary>
        /// Build a hierarchy cloud for the keyword represented by the current node
        /// </summary>
        /// <param name="withCategory">If true, the hierarchy include the categories, else not</param>
        /// <returns></returns>
        public HkwNode[] KeywordCloud(bool withCategory)
        {
            List<HkwNode> hierarchyCloud = new List<HkwNode>();
            List<string> exists = new List<string>();

            for (HkwNode hkwNode = this; hkwNode != null; hkwNode = hkwNode.Parent) {
                // This node is always taken, whatever its type. Ancestors are taken unless they
                // are synonyms, or categories while withCategory is false. A name already seen is
                // skipped, so the first node carrying it wins.
                if (hkwNode == this || (!hkwNode.IsSynonym && (withCategory || !hkwNode.IsCategory))) {
                    if (hkwNode.Name != null && !exists.Contains(hkwNode.Name)) {
                        hierarchyCloud.Add(hkwNode);
                        exists.Add(hkwNode.Name);
                    }
                }

                // Add synonyms
                foreach (HkwNode hsyn in hkwNode.ChildSynonyms()) {
                    // Synonym children are collected for every node on the way up, even for
                    // categories that were skipped themselves. For Anna{Annie} under Family{Fam}
                    // under [People]{Folk}, without categories the list before sorting is Anna,
                    // Annie, Family, Fam, Folk.
                    if (!exists.Contains(hsyn.Name)) {
                        hierarchyCloud.Add(hsyn);
                        exists.Add(hsyn.Name);
                    }
                }
            }

            // Synonyms go first and each group is ordered by name, so the example becomes Annie,
            // Fam, Folk, Anna, Family.
            hierarchyCloud.Sort(ChildrenSorter);

            return hierarchyCloud.ToArray();
        }


        /// <summary>
        /// Build a hierarchy cloud for the keyword represented by the current node
        /// </summary>
        /// <returns></returns>
        public HkwNode[] KeywordCloud()
        {
            return KeywordCloud(false);
        }

        /// <summary>
        /// Convert this collection of HkwNode into an array of string represented by
        /// the distinct names of the nodes within the collection.
        /// </summary>
        /// <param name="hkwNodeCollection">The collection containing HkwNode</param>
        /// <returns>An array holding the distinct names of the nodes</returns>
        public static string[] ToStringArray(IEnumerable<HkwNode> hkwNodeCollection)
        {
            List<string> stringArray = new List<string>();

            foreach (HkwNode hkwNode in hkwNodeCollection) {
                // Keeps the first occurrence of each name in input order. Contains makes this
                // quadratic in the number of nodes.
                if (!stringArray.Contains(hkwNode.Name)) {
                    stringArray.Add(hkwNode.Name);
                }
            }

            return stringArray.ToArray();
        }


        /// <summary>
        /// This is the call back method being called for comparing two children
        /// </summary>
        /// <param name="a">The before node</param>
        /// <param name="b">The after node</param>
        /// <returns>See IComparable.CompareTo for the return value details</returns>
        private int ChildrenSorter(HkwNode a, HkwNode b)
        {
            // Synonyms sort before keywords and categories. Within each group the order comes from
            // String.CompareTo, which is culture-sensitive. Keywords and categories are not
            // separated from each other. a.Name must not be null.
            if (a.IsSynonym && !b.IsSynonym) {
                return -1;
            }
            else if (!a.IsSynonym && b.IsSynonym) {
                return 1;
            }

            return a.Name.CompareTo(b.Name);
        }


        /// <summary>
        /// Sort the node and all its children
        /// </summary>
        /// <param name="hkwNode">The parent node</param>
        public void Sort(HkwNode hkwNode)
        {
            // Sorts the given subtree in place and does not look at this instance, so any node can
            // be passed.
            hkwNode.Children.Sort(ChildrenSorter);
            foreach (HkwNode child in hkwNode.Children) {
                Sort(child);
            }
        }


        /// <summary>
        /// Sort the node and all its children
        /// </summary>
        public void Sort()
        {
            Sort(this);
        }


        /// <summary>
        /// Gets the full name line of this instance.
        /// 
        /// The full name line holds the name and the extra flags and brackets for categories and synonyms
        /// </summary>
        public string FullName
        {
            get
            {
                // Synonyms are wrapped in braces and categories in brackets, as in "{Fam}" and
                // "[People]"; a keyword shows just its name.
                string startChar = IsSynonym ? "{" : IsCategory ? "[" : "";
                string endChar = IsSynonym ? "}" : IsCategory ? "]" : "";

                return string.Format("{0}{1}{2}", startChar, Name, endChar);
            }
        }


        /// <summary>
        /// Get the string representation of this node
        /// </summary>
        /// <returns>A string representing this node</returns>
        public override string ToString()
        {
            string typeString = IsSynonym ? "Synonym" : IsCategory ? "Category" : "Keyword";
            return string.Format("{0}: {1}", typeString, Name);
        }


        /// <summary>
        /// Check if two instances are equal by value.
        /// </summary>
        /// <param name="another">The other instance to compare with</param>
        /// <returns>True if both instances have equal values, else false</returns>
        public bool Equals(HkwNode another)
        {
            // Sort both instances
            Sort();
            // Both trees are sorted in place first, so Equals reorders their children as a side
            // effect and child order never makes two trees unequal. another must not be null. This
            // is an overload, not an override of object.Equals, so List.Contains and dictionaries
            // still compare nodes by reference.
            another.Sort();

            // Compare name
            if (!string.Equals(Name, another.Name)) {
                return false;
            }

            // Compare type
            if (Type != another.Type) {
                return false;
            }

            // Compare child node count
            if (Children.Count != another.Children.Count) {
                return false;
            }

            // Compare child nodes
            for (int i = 0; i < Children.Count; i++) {
                // Each child pair is compared through this method again, which sorts those
                // subtrees once more. Parent is never compared, so equal subtrees from different
                // trees match.
                if (!Children[i].Equals(another.Children[i])) {
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns>The cloned instance</returns>
        public HkwNode DeepClone()
        {
            // The clone has no parent, and its children are cloned and attached through Add, so it
            // forms a separate tree.
            HkwNode clone = new HkwNode(Name, Type);
            foreach (HkwNode child in Children) {
                clone.Add(child.DeepClone());
            }

            return clone;
        }


        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns>The cloned instance</returns>
        public object Clone()
        {
            // Unlike DeepClone, the result keeps this node's Parent reference; see the copy
            // constructor.
            return new HkwNode(this);
        }

    }

    /// <summary>
    /// The node types
    /// </summary>
    public enum HkwNodeType
    {
        /// <summary>
        /// Keyword
        /// </summary>
        Keyword,
        /// <summary>
        /// Category
        /// </summary>
        Category,
        /// <summary>
        /// Synonym
        /// </summary>
        Synonym
    }

}
