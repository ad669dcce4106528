using System;

namespace Zaldaren.Design.Triggers
{
    /// <summary>
    /// What happens when a shape's event fires (a decision answered right or wrong): for now the
    /// sound it plays.
    /// </summary>
    [Serializable]
    public class Trigger
    {
        private TriggerData data = new TriggerData();
        [NonSerialized]
        private Shape owner;

        public Trigger(Shape owner)
        {
            this.owner = owner;
        }

        public TriggerData Data
        {
            get { return data; }
        }

        /// <summary>The shape whose event fires the trigger.</summary>
        public Shape Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        /// <summary>The media files of the owner's project.</summary>
        public Assets Assets
        {
            get { return owner != null ? owner.Assets : null; }
        }
    }

    /// <summary>
    /// The settings of a trigger's action.
    /// </summary>
    [Serializable]
    public class TriggerData
    {
        private Guid playsoundguid = Guid.Empty;

        /// <summary>The asset of the sound to play; Guid.Empty plays none.</summary>
        public Guid PlaySoundGuid
        {
            get { return playsoundguid; }
            set { playsoundguid = value; }
        }
    }
}
