/*
 * Shows an XmlDocument as a fully expanded tree in treeView1. LoadDocument clears the tree and
 * adds a root node named after the document element. addTreeNode then recurses through the XML,
 * adding one tree node per child node, labelled with its name and the attribute text from
 * GetAttributes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Logger
{
    public partial class FormXMLView : Form
    {
        public FormXMLView()
        {
            InitializeComponent();
        }

        public void LoadDocument(XmlDocument oXDoc)
        {
            // A null document returns before Clear, so the previous tree stays on screen.
            if (oXDoc == null) return;
            
            try
            {
                treeView1.Nodes.Clear();

                //паренто нод
                treeView1.Nodes.Add(new TreeNode(oXDoc.DocumentElement.Name));
                TreeNode oTreeNode = new TreeNode();
                oTreeNode = (TreeNode)treeView1.Nodes[0];
                //додаємо інших нодів
                addTreeNode(oXDoc.DocumentElement, oTreeNode);
                treeView1.ExpandAll();
            }
            catch
            {}
        }

        private void addTreeNode(XmlNode xmlNode, TreeNode treeNode)
        {
            // A node with no children, such as a text node or an empty element, gets its label
            // replaced by its trimmed OuterXml, so a text node shows its content rather than
            // "#text".
            if (xmlNode.HasChildNodes)
            {
                XmlNode xmlNode2;
                TreeNode newTreeNode;
                XmlNodeList xmlNodeList;
                xmlNodeList = xmlNode.ChildNodes;
                // Children are appended in XML order to a node that starts empty, so
                // treeNode.Nodes[x] is always the node just added for child x.
                for (int x = 0; x <= xmlNodeList.Count - 1; x++)
                {
                    xmlNode2 = xmlNode.ChildNodes[x];
                    treeNode.Nodes.Add(new TreeNode(xmlNode2.Name + "  " + GetAttributes(xmlNode2)));
                    // Every new node starts green and turns red once it receives children itself,
                    // so leaves stay green and parents end up red.
                    treeNode.ForeColor = Color.Red;
                    newTreeNode = treeNode.Nodes[x];
                    newTreeNode.ForeColor = Color.Green;
                    addTreeNode(xmlNode2, newTreeNode);
                }
            }
            else treeNode.Text = xmlNode.OuterXml.Trim();
        }

        /// <summary>
        /// Builds "name= value  " for each attribute, so id="5" gives "id= 5  "; no attributes
        /// gives an empty string.
        /// </summary>
        private string GetAttributes(XmlNode xmlNode)
        {
            string s = "";

            // Attributes is null for non-element nodes such as text or comments.
            if (xmlNode.Attributes == null) return "";

            foreach (XmlAttribute xmlAttribute in xmlNode.Attributes)
            {
                s = s + xmlAttribute.Name + "= ";
                s = s + xmlAttribute.Value + "  ";
            }

            return s;
        }
    }
}
