using System;
using System.Windows.Forms;
using System.Xml;
using Zaldaren.Design.Commands.Ribbon;
using Zaldaren.Windows.Forms;
using SR = Divelements.SandRibbon;

namespace Zaldaren.Design.UI.Ribbon
{
    /// <summary>
    /// A ribbon tab whose caption and visibility follow a tab command; its chunks are made from
    /// layout XML by AddChunks.
    /// </summary>
    public class RibbonTab : SR.RibbonPage
    {
        private readonly ICommand command;

        public RibbonTab(ICommand command)
        {
            this.command = command;
            command.Changed += CommandChanged;
            CommandChanged(this, EventArgs.Empty);
        }

        public ICommand Command
        {
            get { return command; }
        }

        private void CommandChanged(object sender, EventArgs e)
        {
            RibbonCommandState.Show(this, command);
        }

        /// <summary>
        /// Adds a chunk for each child element of the node. The element's "command" attribute
        /// names the chunk command; inside, &lt;button&gt;Name&lt;/button&gt; adds a command's
        /// button, &lt;checkbox&gt;Name&lt;/checkbox&gt; its check box, &lt;custom&gt;Name&lt;/custom&gt; the widget of a widget command,
        /// &lt;dropdown command="Name"&gt; a command's button that opens a menu of the buttons it holds, and
        /// &lt;layout direction="Vertical"&gt; stacks the items it holds. Commands that are not
        /// registered are left out.
        /// </summary>
        public void AddChunks(XmlNode chunks)
        {
            foreach (XmlNode node in chunks.ChildNodes)
            {
                XmlAttribute name = node.Attributes == null ? null : node.Attributes["command"];
                ICommand chunkCommand = name == null ? null : Commands.Command.GetCommand(name.Value);
                if (chunkCommand == null) continue;
                RibbonChunk chunk = new RibbonChunk(chunkCommand);
                AddItems(chunk.Items, node);
                Chunks.Add(chunk);
            }
        }

        private static void AddItems(Control.ControlCollection items, XmlNode parent)
        {
            foreach (XmlNode node in parent.ChildNodes)
            {
                switch (node.Name.ToLowerInvariant())
                {
                    case "layout":
                        XmlAttribute direction = node.Attributes["direction"];
                        FlowLayoutPanel layout = new FlowLayoutPanel();
                        layout.AutoSize = true;
                        layout.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                        layout.WrapContents = false;
                        layout.Margin = Padding.Empty;
                        if (direction != null && direction.Value.ToLowerInvariant() == "vertical")
                            layout.FlowDirection = FlowDirection.TopDown;
                        AddItems(layout.Controls, node);
                        items.Add(layout);
                        break;
                    case "button":
                    case "checkbox":
                        ICommand command = Commands.Command.GetCommand(node.InnerText.Trim());
                        if (command != null) items.Add(node.Name.ToLowerInvariant() == "checkbox" ? new RibbonCheckBox(command) : new RibbonButton(command));
                        break;
                    case "dropdown":
                        ICommand header = Commands.Command.GetCommand(node.Attributes["command"].Value);
                        if (header == null) break;
                        RibbonMenu menu = new RibbonMenu();
                        AddItems(menu.Items, node);
                        RibbonButton dropDown = new RibbonButton(header);
                        dropDown.Popup = new RibbonPopup();
                        dropDown.Popup.Items.Add(menu);
                        items.Add(dropDown);
                        break;
                    case "custom":
                        IRibbonWidgetCommand widgetCommand = Commands.Command.GetCommand(node.InnerText.Trim()) as IRibbonWidgetCommand;
                        if (widgetCommand != null) items.Add(widgetCommand.Widget);
                        break;
                }
            }
        }
    }
}
