/*
 * Wraps one device for display and editing. Its persisted fields are copied from an
 * IPC.DeviceEntity into observable properties. A live IPC.TalriliaDevice connection and its
 * progress status are kept alongside. LoadToEntity writes the properties back into the same entity
 * object, so callers must call it before saving that entity.
 */
using Solmevel;
using Solmevel.Presentation;
using System;

namespace Minolin.Talrilia.Fingerprint
{
    public class DeviceItemModel : PresentationEntity
    {
        #region Constructor
        /// <summary>
        /// A blank new device. Ping is enabled on both the entity and the model so they start out
        /// matching. ID stays 0, which DeviceViewModel reads as "new".
        /// </summary>
        public DeviceItemModel()
        {
            Entity = new IPC.DeviceEntity();
            Entity.PingDevice = true;
            PingDevice = true;
        }

        /// <summary>
        /// LoadObject fills this model's properties from the entity. The entity itself is then
        /// kept, so LoadToEntity later updates this same instance.
        /// </summary>
        public DeviceItemModel(IPC.DeviceEntity entity,IPC.TalriliaDevice talrilia)
        {
            LoadObject(entity);
            Entity = entity;
            Talrilia = talrilia;
        }
        #endregion
        #region Public Remote Data
        public uint ID
        {
            get { return GetValue<uint>(); }
            set { SetValue(value); }
        }
        public bool AutoTimeAdjust
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        public string Name
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        public IPv4 IpAddress
        {
            get { return GetValue<IPv4>(); }
            set { SetValue(value); }
        }
        public ushort Port
        {
            get { return GetValue<ushort>(); }
            set { SetValue(value); }
        }
        public bool PingDevice
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }
        public int DeviceTypeID
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }
        public IPC.DeviceNetworkState NetworkState
        {
            get { return GetValue<IPC.DeviceNetworkState>(); }
            set { SetValue(value); }
        }

        public string Operation
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public int Progress
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        public bool InProgress
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Copies the current property values into Entity. Edits made through the model do not
        /// reach Entity until this is called.
        /// </summary>
        public void LoadToEntity()
        {
            SaveToObject(Entity);
        }
        
        /// <summary>
        /// Get-only and assigned in both constructors, so the model stays bound to one entity for
        /// its whole lifetime.
        /// </summary>
        public IPC.DeviceEntity Entity { get; }
        #endregion
        #region Public Live Data
        public IPC.TalriliaDevice Talrilia { get; set; }
        #endregion
    }
}
