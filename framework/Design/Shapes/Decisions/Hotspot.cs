using System;
using System.Drawing;
using System.Runtime.Serialization;
using Zaldaren.Design.Commands;
using Zaldaren.Design.Shapes.Controls;

namespace Zaldaren.Design.Shapes.Decisions
{
    /// <summary>
    /// A question answered by clicking a picture; its one choice is the area (an oval, rectangle
    /// or free form) that counts as right.
    /// </summary>
    [Serializable]
    public class Hotspot : DecisionBase
    {
        private Guid pictureguid = Guid.Empty;

        public Hotspot(Slide slide)
            : base(slide, 0, ChoiceType.Text, ChoiceControlType.Hotspot)
        {
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            SupportedFeedbackTypes = FeedbackType.Correctness | FeedbackType.None;
            CanShuffle = false;
            MaxChoices = 1;
        }

        /// <summary>The picture the area is drawn on; setting one replaces the old picture.</summary>
        public Picture Picture
        {
            get { return pictureguid == Guid.Empty || Shapes == null ? null : Shapes.Find(pictureguid) as Picture; }
            set
            {
                Picture old = Picture;
                if (old == value)
                    return;
                AddHistory();
                if (old != null && old.Owner != null)
                    old.Owner.Remove(old);
                pictureguid = value != null ? value.Guid : Guid.Empty;
                if (value != null)
                {
                    value.Parent = this;
                    value.SetBounds(new RectangleF(Left, Top, value.Width, value.Height));
                }
                MakeDirty();
            }
        }

        /// <summary>The ribbon offers Add Hotspot again once the area is removed, and no more once one is added.</summary>
        protected internal override void OnChoicesChanged()
        {
            base.OnChoicesChanged();
            Command.Notify(ProjectEvent.SlideDecisionChanged);
        }

        /// <summary>A new area is a rectangle in the middle of the picture.</summary>
        protected internal override IChoice CreateChoice()
        {
            HotspotRectangle area = new HotspotRectangle(this);
            RectangleF r = Picture != null ? Picture.Location : Location;
            Size s = area.DefaultSize;
            area.SetBounds(new RectangleF(r.Left + (r.Width - s.Width) / 2, r.Top + (r.Height - s.Height) / 2, s.Width, s.Height));
            return area;
        }

        protected Hotspot(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("pictureguid", pictureguid);
        }

        protected override bool SetObjectData(SerializationEntry entry, IFormatterConverter c, StreamingContext context)
        {
            if (base.SetObjectData(entry, c, context))
                return true;
            if (entry.Name != "pictureguid")
                return false;
            pictureguid = (Guid)entry.Value;
            return true;
        }
    }
}
