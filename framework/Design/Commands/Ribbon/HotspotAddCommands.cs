using System.Drawing;
using Zaldaren.Design.Shapes;
using Zaldaren.Design.Shapes.Controls;
using Zaldaren.Design.Shapes.Decisions;

namespace Zaldaren.Design.Commands.Ribbon
{
    /// <summary>
    /// Adds a hotspot area to the current slide's hotspot question. The Slide view canvas is a
    /// stand-in that cannot draw, so the area takes its default size in the middle of the picture.
    /// </summary>
    public abstract class HotspotAddCommand : BaseCommand
    {
        protected HotspotAddCommand()
        {
            Events = ProjectEvent.CurrentSlideChanged | ProjectEvent.SlideDecisionChanged;
        }

        private static Hotspot Hotspot
        {
            get { return Project.CurrentSlide == null ? null : Project.CurrentSlide.Decision as Hotspot; }
        }

        protected abstract HotspotArea CreateArea(Hotspot hotspot);

        protected override void OnUpdate()
        {
            Hotspot h = Hotspot;
            Visible = h != null;
            Enabled = h != null && h.Picture != null && h.Choices.Count < h.MaxChoices;
        }

        protected override void OnExecute(params object[] values)
        {
            Hotspot h = Hotspot;
            if (h == null || h.Picture == null)
                return;
            HotspotArea area = CreateArea(h);
            Size size = area.DefaultSize;
            RectangleF p = h.Picture.Location;
            area.Location = new RectangleF(p.Left + (p.Width - size.Width) / 2, p.Top + (p.Height - size.Height) / 2, size.Width, size.Height);
            h.Choices.Add(area);
            // The open editor draws the area and its button offers to remove it.
            if (UI.Decision.DecisionFormBase.Instance != null)
                UI.Decision.DecisionFormBase.Instance.UpdateDecision();
        }
    }

    public class HotspotAddOvalCommand : HotspotAddCommand
    {
        public HotspotAddOvalCommand()
        {
            Text = "Add Oval";
        }

        protected override HotspotArea CreateArea(Hotspot hotspot)
        {
            return new HotspotOval(hotspot);
        }
    }

    public class HotspotAddRectangleCommand : HotspotAddCommand
    {
        public HotspotAddRectangleCommand()
        {
            Text = "Add Rectangle";
        }

        protected override HotspotArea CreateArea(Hotspot hotspot)
        {
            return new HotspotRectangle(hotspot);
        }
    }

    public class HotspotAddPolygonCommand : HotspotAddCommand
    {
        public HotspotAddPolygonCommand()
        {
            Text = "Add Freeform";
        }

        /// <summary>A triangle, the simplest freeform area.</summary>
        protected override HotspotArea CreateArea(Hotspot hotspot)
        {
            return new HotspotPolygon(hotspot, new PointF[] { new PointF(25, 0), new PointF(50, 50), new PointF(0, 50) });
        }
    }
}
