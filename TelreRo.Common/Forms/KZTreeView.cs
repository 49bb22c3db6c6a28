/*
 * A TreeView control with a built-in context menu (new, edit, rename, delete), label editing that
 * is allowed only on purpose, drag-over highlighting and drops of grid rows or tree nodes, and
 * loading from a self-referencing DataTable. The constructor wires every handler, and an
 * Application.Idle handler keeps the menu in step with the selection. Drag handlers share OldNode
 * and OriginalNode for highlighting, and DraggingNode for the move. Most actions are only raised
 * as events for the host form; the control itself applies just node moves and label edits.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using System.Drawing;

namespace TelreRo.Common.Forms
{
    public class KZTreeView: TreeView
    {
        /// <summary>
        /// Last node highlighted during drag-over; its colours are reset on drag leave and on drop.
        /// </summary>
        TreeNode OldNode;

        /// <summary>
        /// Starts true so BeforeLabelEdit cancels every label edit. Only F2, Rename in the menu or a
        /// click on the already selected node clears it, so a click that changes the selection
        /// never starts editing.
        /// </summary>
        bool cancelEdit = true;

        /// <summary>
        /// Backing field for AllowNodeDrag; when false no node drag starts here, but drops onto
        /// this tree are still handled.
        /// </summary>
        bool allowNodeDrag = true;
        /// <summary>
        /// A node never added to any tree, so it keeps the default colours; assigning its colours
        /// puts a highlighted node back to its normal look.
        /// </summary>
        public TreeNode OriginalNode;
        /// <summary>
        /// Set when a node drag starts and read on drop; it stays set after the drop.
        /// </summary>
        public TreeNode DraggingNode;
        /// <summary>
        /// Public so TreeViewNodeDropped handlers can read the target. They run before MoveNode, so
        /// the dragged node is still in its old place.
        /// </summary>
        public TreeNode DroppedNode;
        IContainer components;
        ContextMenuStrip contextMenuStrip1;
        ToolStripMenuItem toolStripMenuItemNewItem;
        ToolStripMenuItem toolStripMenuItemEditItem;
        ToolStripMenuItem toolStripMenuItemRename;
        ToolStripMenuItem toolStripMenuItemDeleteItem;

        /// <summary>
        /// Both grid events pass the dropped collection or row as sender, with null args.
        /// </summary>
        public event EventHandler DataGridViewSelectedRowCollectionDropped;
        public event EventHandler DataGridViewRowDropped;
        public event EventHandler TreeViewNodeDropped;
        public event EventHandler NewItemClicked;
        public event EventHandler EditItemClicked;
        public event EventHandler DeleteItemClicked;

        // Fires when SelectedNode changes.
        public event EventHandler SelectedNodeChanged;

        /// <summary>
        /// InitializeComponent runs first because the Idle handler reads the menu items it creates.
        /// </summary>
        public KZTreeView()
        {
            InitializeComponent();

            OriginalNode = new TreeNode();

            DragLeave += new EventHandler(KZTreeView_DragLeave);
            DragOver += new DragEventHandler(KZTreeView_DragOver);
            ItemDrag += new ItemDragEventHandler(KZTreeView_ItemDrag);
            DragDrop += new DragEventHandler(KZTreeView_DragDrop);
            MouseDown += new MouseEventHandler(KZTreeView_MouseDown);
            BeforeLabelEdit += new NodeLabelEditEventHandler(KZTreeView_BeforeLabelEdit);
            AfterSelect += new TreeViewEventHandler(KZTreeView_AfterSelect);
            KeyDown += new KeyEventHandler(KZTreeView_KeyDown);

            // Subscribes to a static event, which Dispose removes.
            Application.Idle += new EventHandler(Application_Idle);
        }

        /// <summary>
        /// Delete passes the tree as sender. F2 clears cancelEdit first so BeforeLabelEdit lets
        /// this edit through.
        /// </summary>
        void KZTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && this.SelectedNode != null && DeleteItemClicked != null)
            {
                DeleteItemClicked(sender, e);
            }
            if (e.KeyCode == Keys.F2 && this.SelectedNode != null)
            {
                cancelEdit = false;
                SelectedNode.BeginEdit();
            }
        }

        /// <summary>
        /// Passes the TreeViewEventArgs on as plain EventArgs.
        /// </summary>
        void KZTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (SelectedNodeChanged != null)
            {
                SelectedNodeChanged(sender, e);
            }
        }

        /// <summary>
        /// Runs each time the message queue goes idle. New item is never disabled; the other three
        /// need a selected node.
        /// </summary>
        void Application_Idle(object sender, EventArgs e)
        {
            toolStripMenuItemDeleteItem.Enabled = (this.SelectedNode != null);
            toolStripMenuItemEditItem.Enabled = (this.SelectedNode != null);
            toolStripMenuItemRename.Enabled = (this.SelectedNode != null);
        }

        void KZTreeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            e.CancelEdit = cancelEdit;
        }

        /// <summary>
        /// A click on the node that is already selected allows the platform's click-to-edit. Any
        /// other click selects the node under the pointer first, right clicks too, so the context
        /// menu acts on that node. A click on blank space gives null and clears the selection.
        /// Example: with B selected, clicking A selects A and keeps editing blocked; clicking A
        /// again unblocks it.
        /// </summary>
        void KZTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.SelectedNode == this.GetNodeAt(e.X, e.Y))
            {
                this.cancelEdit = false;
            }
            else
            {
                this.SelectedNode = this.GetNodeAt(e.X, e.Y);
                this.cancelEdit = true;
            }
        }

        void KZTreeView_DragDrop(object sender, DragEventArgs e)
        {
            // e.X and e.Y are screen coordinates; FindTreeNode converts them.
            DroppedNode = FindTreeNode(this, e.X, e.Y);
            if (OldNode != null)
            {
                OldNode.BackColor = OriginalNode.BackColor;
                OldNode.ForeColor = OriginalNode.ForeColor;
            }
            if (DroppedNode != null)
            {
                DroppedNode.BackColor = OriginalNode.BackColor;
                DroppedNode.ForeColor = OriginalNode.ForeColor;
            }

            // Grid drops are told by the first data format and pass the dropped object as sender
            // and null args; a node drop is told by the TreeNode format wherever the platform lists it.
            if (e.Data.GetFormats()[0] == "System.Windows.Forms.DataGridViewSelectedRowCollection" && DataGridViewSelectedRowCollectionDropped != null)
            {
                DataGridViewSelectedRowCollectionDropped((DataGridViewSelectedRowCollection)e.Data.GetData("System.Windows.Forms.DataGridViewSelectedRowCollection"), null);
            }
            if (e.Data.GetFormats()[0] == "System.Windows.Forms.DataGridViewRow" && DataGridViewRowDropped != null)
            {
                DataGridViewRowDropped((DataGridViewRow)e.Data.GetData("System.Windows.Forms.DataGridViewRow"), null);
            }
            // The node is moved only when a TreeViewNodeDropped handler is attached.
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode") && DroppedNode != null && TreeViewNodeDropped != null)
            {
                TreeViewNodeDropped(sender, null);
                MoveNode(DraggingNode, DroppedNode);
            }
            // The target is selected after any kind of drop, grid drops included.
            if (DroppedNode != null)
            {
                this.SelectedNode = DroppedNode;
            }
        }

        void KZTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (!AllowNodeDrag)
            {
                return;
            }
            this.showItemDrag(e, this);
        }

        /// <summary>
        /// Every drag over the tree is offered as a move, whatever its data.
        /// </summary>
        void KZTreeView_DragOver(object sender, DragEventArgs e)
        {
            this.showDragOver(e, this);
        }

        void KZTreeView_DragLeave(object sender, EventArgs e)
        {
            if (OldNode == null)
            {
                return;
            }
            OldNode.BackColor = OriginalNode.BackColor;
            OldNode.ForeColor = OriginalNode.ForeColor;
        }

        /// <summary>
        /// The three menu handlers pass the menu item as sender, not the tree.
        /// </summary>
        void toolStripMenuItemDeleteItem_Click(object sender, EventArgs e)
        {
            if (DeleteItemClicked != null)
            {
                DeleteItemClicked(sender, e);
            }
        }

        void toolStripMenuItemEditItem_Click(object sender, EventArgs e)
        {
            if (EditItemClicked != null)
            {
                EditItemClicked(sender, e);
            }
        }

        void toolStripMenuItemNewItem_Click(object sender, EventArgs e)
        {
            if (NewItemClicked != null)
            {
                NewItemClicked(sender, e);
            }
        }

        /// <summary>
        /// The Idle handler disables this item while no node is selected.
        /// </summary>
        void toolStripMenuItemRename_Click(object sender, EventArgs e)
        {
            cancelEdit = false;
            this.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// With node null, the first top node is the root and its children are cleared. Each level
        /// selects the rows whose parentKey equals Id; for parentKey "ParentId" and Id 5 the filter
        /// is "ParentId = 5". Each child gets its key as both Name and Tag, then recurses with that
        /// key as the new Id. Sort runs at the end of every call, recursive ones included.
        /// </summary>
        public void FillRecursiveTreeView(DataTable dt, TreeNode node, int Id, string parentKey, string childKey, string childName)
        {
            if (node == null)
            {
                node = this.Nodes[0];
                this.Nodes[0].Nodes.Clear();
            }

            DataRow[] rows = dt.Select(parentKey + " = " + Id.ToString());
            if (rows != null && rows.Length > 0)
            {
                foreach (DataRow row in rows)
                {
                    TreeNode childNode = new TreeNode(row[childName].ToString().Trim());
                    childNode.Name = row[childKey].ToString();
                    childNode.Tag = row[childKey].ToString();
                    node.Nodes.Add(childNode);

                    // The key column must parse as an int or this throws.
                    int childId = int.Parse(row[childKey].ToString());
                    FillRecursiveTreeView(dt, childNode, childId, parentKey, childKey, childName);
                }
            }
            Sort();
        }

        /// <summary>
        /// The point is converted with this control's PointToClient, not tv's. The loop walks the
        /// visible nodes in display order from the first top node. It returns the first whose label
        /// bounds contain the point, or null for an empty tree or a point beside every label.
        /// </summary>
        public TreeNode FindTreeNode(TreeView tv, int horizontalCoordinate, int verticalCoordinate)
        {
            if (tv.Nodes.Count == 0)
            {
                return null;
            }

            TreeNode nextnode = tv.Nodes[0];

            Point pt1 = new Point(horizontalCoordinate, verticalCoordinate);
            pt1 = this.PointToClient(pt1);

            while (nextnode != null)
            {
                if (nextnode.Bounds.Contains(pt1))
                {
                    return nextnode;
                }
                nextnode = nextnode.NextVisibleNode;
            }
            return null;
        }

        /// <summary>
        /// The node under the pointer is drawn white on dark blue. Pointing at no node leaves the
        /// last highlight in place.
        /// </summary>
        void showDragOver(DragEventArgs e, TreeView tv)
        {
            e.Effect = DragDropEffects.Move;
            TreeNode node = FindTreeNode(tv, e.X, e.Y);
            if (node != null)
            {
                node.BackColor = System.Drawing.Color.DarkBlue;
                node.ForeColor = System.Drawing.Color.White;
                // The previous highlight is reset only when the pointer reaches a different node,
                // so moving within one node keeps its highlight.
                if (OldNode != null && OldNode != node)
                {
                    OldNode.BackColor = OriginalNode.BackColor;
                    OldNode.ForeColor = OriginalNode.ForeColor;
                }
                OldNode = node;
            }
        }

        /// <summary>
        /// For A &gt; B &gt; C, moving A onto C finds A among C's ancestors and returns. Moving C
        /// onto A removes C and adds it as A's last child.
        /// </summary>
        public void MoveNode(TreeNode nodeToMove, TreeNode newParentNode)
        {
            // A node dropped on itself or on one of its own descendants stays where it is.
            if (nodeToMove == newParentNode)
            {
                return;
            }
            for (TreeNode parent = newParentNode.Parent; parent != null; parent = parent.Parent)
            {
                if (parent == nodeToMove)
                {
                    return;
                }
            }
            nodeToMove.Remove();
            newParentNode.Nodes.Add(nodeToMove);
        }

        /// <summary>
        /// The selected node is dragged, not e.Item; MouseDown has already selected the node under
        /// the pointer. DoDragDrop blocks until the drop ends, so DragDrop runs while DraggingNode
        /// is set.
        /// </summary>
        void showItemDrag(ItemDragEventArgs e, TreeView tv)
        {
            if (tv.SelectedNode != null)
            {
                if (tv.SelectedNode.Name == "0") // if it's the root node, don't drag.
                {
                    return;
                }
                this.DraggingNode = tv.SelectedNode;
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        public bool AllowNodeDrag
        {
            get { return allowNodeDrag; }
            set { allowNodeDrag = value; }
        }

        /// <summary>
        /// These menu text properties read and write the menu item text directly.
        /// </summary>
        public string NewItemMenuText
        {
            get { return this.toolStripMenuItemNewItem.Text; }
            set { this.toolStripMenuItemNewItem.Text = value; }
        }

        public string EditItemMenuText
        {
            get { return this.toolStripMenuItemEditItem.Text; }
            set { this.toolStripMenuItemEditItem.Text = value; }
        }

        public string DeleteItemMenuText
        {
            get { return this.toolStripMenuItemDeleteItem.Text; }
            set { this.toolStripMenuItemDeleteItem.Text = value; }
        }

        public string RenameItemMenuText
        {
            get { return this.toolStripMenuItemRename.Text; }
            set { this.toolStripMenuItemRename.Text = value; }
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The static Idle event would otherwise keep this control alive and its handler running.
            Application.Idle -= new EventHandler(Application_Idle);
            base.Dispose(disposing);
        }
        /// <summary>
        /// LabelEdit true makes label editing possible, and the BeforeLabelEdit handler then allows
        /// or blocks it. Attaching the strip here puts it on every right click in the tree.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemNewItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemEditItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRename = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemNewItem,
            this.toolStripMenuItemEditItem,
            this.toolStripMenuItemRename,
            this.toolStripMenuItemDeleteItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(130, 92);
            // 
            // toolStripMenuItemNewItem
            // 
            this.toolStripMenuItemNewItem.Image = global::TelreRo.Common.Properties.Resources.NewFolderHS;
            this.toolStripMenuItemNewItem.Name = "toolStripMenuItemNewItem";
            this.toolStripMenuItemNewItem.Size = new System.Drawing.Size(129, 22);
            this.toolStripMenuItemNewItem.Text = "New item";
            this.toolStripMenuItemNewItem.Click += new System.EventHandler(this.toolStripMenuItemNewItem_Click);
            // 
            // toolStripMenuItemEditItem
            // 
            this.toolStripMenuItemEditItem.Image = global::TelreRo.Common.Properties.Resources.EditTableHS;
            this.toolStripMenuItemEditItem.Name = "toolStripMenuItemEditItem";
            this.toolStripMenuItemEditItem.Size = new System.Drawing.Size(129, 22);
            this.toolStripMenuItemEditItem.Text = "Edit item";
            this.toolStripMenuItemEditItem.Click += new System.EventHandler(this.toolStripMenuItemEditItem_Click);
            // 
            // toolStripMenuItemRename
            // 
            this.toolStripMenuItemRename.Image = global::TelreRo.Common.Properties.Resources.RenameFolderHS;
            this.toolStripMenuItemRename.Name = "toolStripMenuItemRename";
            this.toolStripMenuItemRename.Size = new System.Drawing.Size(129, 22);
            this.toolStripMenuItemRename.Text = "Rename";
            this.toolStripMenuItemRename.Click += new System.EventHandler(this.toolStripMenuItemRename_Click);
            // 
            // toolStripMenuItemDeleteItem
            // 
            this.toolStripMenuItemDeleteItem.Image = global::TelreRo.Common.Properties.Resources.DeleteFolderHS;
            this.toolStripMenuItemDeleteItem.Name = "toolStripMenuItemDeleteItem";
            this.toolStripMenuItemDeleteItem.Size = new System.Drawing.Size(129, 22);
            this.toolStripMenuItemDeleteItem.Text = "Delete";
            this.toolStripMenuItemDeleteItem.Click += new System.EventHandler(this.toolStripMenuItemDeleteItem_Click);
            // 
            // KZTreeView
            // 
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.LabelEdit = true;
            this.LineColor = System.Drawing.Color.Black;
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
