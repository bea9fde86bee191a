// Stand-in for the parameter selection dialog of the CalraVia.GUI.CommonComponents assembly:
// a check-box tree of the nodes it is given.
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using CalraVia.Core.ParametersManagement;
using CalraVia.GUI.Template.v2;

namespace CalraVia.GUI.CommonComponents.ParamSelection
{
    public class TreeParamSelector : Form
    {
        private readonly TreeView _tree = new TreeView { CheckBoxes = true, Dock = DockStyle.Fill };
        private List<GenericTreeItem> _nodes;

        public TreeParamSelector(string language, bool textID)
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.AddRange(new Control[] { _tree, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
            Text = "ModBus";
        }

        public BTThemeParser Theme { get; set; }

        public CultureInfo UICulture { get; set; }

        public void SetData(List<GenericTreeItem> nodes)
        {
            _nodes = nodes;
            _tree.Nodes.Clear();
            AddNodes(_tree.Nodes, nodes);
            _tree.ExpandAll();
        }

        /// <summary>
        /// The list given to SetData, each node's visibility taken from its box.
        /// </summary>
        public List<GenericTreeItem> GetData()
        {
            ReadNodes(_tree.Nodes);
            return _nodes;
        }

        protected override void OnLoad(System.EventArgs e)
        {
            if (Theme != null)
            {
                Theme.ApplyTheme(this);
            }
            base.OnLoad(e);
        }

        private static void AddNodes(TreeNodeCollection treeNodes, List<GenericTreeItem> nodes)
        {
            foreach (var node in nodes)
            {
                var treeNode = treeNodes.Add(node.Name);
                treeNode.Checked = node.Visible;
                treeNode.Tag = node;
                AddNodes(treeNode.Nodes, node.Children);
            }
        }

        private static void ReadNodes(TreeNodeCollection treeNodes)
        {
            foreach (TreeNode treeNode in treeNodes)
            {
                ((GenericTreeItem)treeNode.Tag).Visible = treeNode.Checked;
                ReadNodes(treeNode.Nodes);
            }
        }
    }
}
