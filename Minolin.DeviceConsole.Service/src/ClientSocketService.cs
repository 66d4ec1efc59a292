/*
 * Turns each IClientSocket operation into a synchronous event raise, so whatever code subscribes
 * to these events supplies the real behaviour. Each explicit interface method copies its event
 * delegate to a local variable and packs the call's inputs into an event-args object; most also
 * pass the reflection description of the method itself. It then invokes every subscriber and
 * copies the outputs and ReturnValue back out of that args object. With no subscriber, out
 * parameters get fixed defaults and Result.NoHandler is returned, so the host must attach handlers
 * before calls arrive. Every cross-origin request is allowed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Solmevel.ServiceModel;
using Minolin.DeviceConsole.ClientSocket;
using System.ServiceModel.Activation;
using System.ServiceModel;

namespace Minolin.DeviceConsole.Service
{
    public partial class ClientSocketService:SoapRestService<IClientSocket,BasicHttpBinding>, IClientSocket
    {
        /// <summary>
        /// Passes all three arguments unchanged to the SoapRestService base; no state of this class
        /// is set here.
        /// </summary>
        public ClientSocketService(string address, BindingOptionsClass bindingOptions, ServiceOptionsClass serviceOptions)
            : base(address, bindingOptions, serviceOptions)
        {
        }
        public bool IsWebAccess { get; set; }

        /// <summary>
        /// Sets IsAllowed to true for every CORS request without looking at any of the request's
        /// details.
        /// </summary>
        protected override void OnCorsRequest(CorsRequestArgs args)
        {
            args.IsAllowed = true;
        }

        #region Login

        /// <summary>
        /// A subscriber is expected to fill Token, Operator and ReturnValue on the args; Login
        /// hands back whatever is left there once all subscribers have run.
        /// </summary>
        public event EventHandler<OnLoginEventArgs> OnLogin;
        Result IClientSocket.Login(string username, string password, string culture, out byte[] newToken, out Operator opr)
        {
            // Reading the event into a local first means a subscriber removed on another thread
            // between the null check and the invoke cannot cause a NullReferenceException.
            var e = OnLogin;
            if (e != null)
            {
                var args = new OnLoginEventArgs(username, password, culture);
                e(this, args);
                // The outputs are read only after every subscriber has run, so with several
                // subscribers the last value written to the args is the one returned.
                newToken = args.Token;
                opr = args.Operator;
                return args.ReturnValue;
            }
            else
            {
                // C# requires every out parameter to be assigned on every path, so the no-handler
                // branch returns null token and operator along with NoHandler.
                newToken = null;
                opr = null;
                return Result.NoHandler;
            }
        }
        #endregion

        #region Logout
        public event EventHandler<ServiceHostOperationEventArgs> OnLogout;
        Result IClientSocket.Logout(byte[] token)
        {
            var e = OnLogout;
            if (e != null)
            {
                // Unlike the later operations, Logout builds the base args type and passes no
                // method description, only the token.
                var args = new ServiceHostOperationEventArgs(token: token);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.NoHandler;
        }
        #endregion

        #region Get Groups
        public event EventHandler<OnGetGroupsEventArgs> OnGetGroups;
        Result IClientSocket.GetGroups(byte[] token, int? groupID, string name, int? parentID, bool getSubTrees, out List<Group> groups)
        {
            var e = OnGetGroups;
            if (e != null)
            {
                // MethodBase.GetCurrentMethod gives the args the reflection description of this
                // explicit implementation, which lets a handler see which operation raised it.
                var args = new OnGetGroupsEventArgs(MethodBase.GetCurrentMethod(), token, groupID, name, parentID, getSubTrees);
                e(this, args);
                // If no subscriber sets Groups, the caller receives null even when ReturnValue
                // signals success.
                groups = args.Groups;
                return args.ReturnValue;
            }
            else
            {
                groups = null;
                return Result.NoHandler;
            }
        }
        #endregion

        #region Add Group
        public event EventHandler<OnAddGroupEventArgs> OnAddGroup;
        /// <summary>
        /// The group is passed by ref, so it both carries the input and returns whatever Group the
        /// handlers leave on the args.
        /// </summary>
        Result IClientSocket.AddGroup(byte[] token, ref Group group)
        {
            var e = OnAddGroup;
            if (e != null)
            {
                var args = new OnAddGroupEventArgs(MethodBase.GetCurrentMethod(), token,group);
                e(this, args);
                // Writes the args' Group back into the caller's reference; if a handler replaced
                // the object, the caller now holds the replacement.
                group = args.Group;
                return args.ReturnValue;
            }
            // Without a handler the ref group is returned exactly as it was passed in.
            return Result.NoHandler;
        }
        #endregion

        #region Edit Group
        public event EventHandler<OnEditGroupEventArgs> OnEditGroup;
        /// <summary>
        /// Both the original and the edited group reach the handler unchanged; apart from the
        /// Result, nothing flows back to the caller.
        /// </summary>
        Result IClientSocket.EditGroup(byte[] token, Group originalGroup, Group newGroup)
        {
            var e = OnEditGroup;
            if (e != null)
            {
                var args = new OnEditGroupEventArgs(MethodBase.GetCurrentMethod(), token, originalGroup, newGroup);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.NoHandler;
        }
        #endregion

        #region Remove Group
        public event EventHandler<OnRemoveGroupEventArgs> OnRemoveGroup;
        Result IClientSocket.RemoveGroup(byte[] token, Group group)
        {
            var e = OnRemoveGroup;
            if (e != null)
            {
                var args = new OnRemoveGroupEventArgs(MethodBase.GetCurrentMethod(), token, group);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.NoHandler;
        }
        #endregion

        #region Get Group Hierarchy
        public event EventHandler<OnGetGroupHierarchyEventArgs> OnGetGroupHierarchy;
        /// <summary>
        /// groupID is a plain int here, unlike the nullable filter in GetGroups, so a value must
        /// always be supplied.
        /// </summary>
        Result IClientSocket.GetGroupHierarchy(byte[] token, int groupID, out List<int> groupIDs)
        {
            var e = OnGetGroupHierarchy;
            if (e != null)
            {
                var args = new OnGetGroupHierarchyEventArgs(MethodBase.GetCurrentMethod(), token,groupID);
                e(this, args);
                groupIDs = args.GroupIDs;
                return args.ReturnValue;
            }
            else
            {
                groupIDs = null;
                return Result.NoHandler;
            }
        }
        #endregion

        #region Get AccessTemplate
        public event EventHandler<OnGetAccessTemplateEventArgs> OnGetAccessTemplate;
        Result IClientSocket.GetAccessTemplate(byte[] token, int? id, string name, bool getDetail, out List<AccessTemplate> accessTemplates)
        {
            var e = OnGetAccessTemplate;
            if (e != null)
            {
                var args = new OnGetAccessTemplateEventArgs(MethodBase.GetCurrentMethod(), token, id, name, getDetail);
                e(this, args);
                // The list is read from the lower-case accessTemplates member of the args, not
                // from a property name matching the other operations.
                accessTemplates = args.accessTemplates;
                return args.ReturnValue;
            }
            else
            {
                accessTemplates = null;
                return Result.NoHandler;
            }
        }
        #endregion

        #region Add AccessTemplate
        public event EventHandler<OnAddAccessTemplateEventArgs> OnAddAccessTemplate;
        /// <summary>
        /// Works like AddGroup: the ref access template is replaced by whatever AccessTemplate
        /// remains on the args after the handlers run.
        /// </summary>
        Result IClientSocket.AddAccessTemplate(byte[] token, ref AccessTemplate accessTemplate)
        {
            var e = OnAddAccessTemplate;
            if (e != null)
            {
                var args = new OnAddAccessTemplateEventArgs(MethodBase.GetCurrentMethod(), token, accessTemplate);
                e(this, args);
                accessTemplate = args.AccessTemplate;
                return args.ReturnValue;
            }
            return Result.NoHandler;
        }
        #endregion

        #region Edit AccessTemplate
        public event EventHandler<OnEditAccessTemplateEventArgs> OnEditAccessTemplate;
        Result IClientSocket.EditAccessTemplate(byte[] token, AccessTemplate originalAccessTemplate, AccessTemplate newAccessTemplate)
        {
            var e = OnEditAccessTemplate;
            if (e != null)
            {
                var args = new OnEditAccessTemplateEventArgs(MethodBase.GetCurrentMethod(), token, originalAccessTemplate, newAccessTemplate);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.NoHandler;
        }
        #endregion

        #region Remove AccessTemplate
        public event EventHandler<OnRemoveAccessTemplateEventArgs> OnRemoveAccessTemplate;
        Result IClientSocket.RemoveAccessTemplate(byte[] token, AccessTemplate accessTemplate)
        {
            var e = OnRemoveAccessTemplate;
            if (e != null)
            {
                var args = new OnRemoveAccessTemplateEventArgs(MethodBase.GetCurrentMethod(), token, accessTemplate);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.NoHandler;
        }
        #endregion

        #region Get Devices
        public event EventHandler<OnGetDeviceEventArgs> OnGetDevices;
        /// <summary>
        /// The nullable arguments and the page number go to the handler as they are, and the
        /// handler decides how they filter and page the devices.
        /// </summary>
        Result IClientSocket.GetDevices(byte[] token, int? deviceID, string name, int? deviceTypeID, int? groupID, int page, out int totalDevices, out bool isLastPage, out List<Device> devices)
        {
            var e = OnGetDevices;
            if (e != null)
            {
                var args = new OnGetDeviceEventArgs(MethodBase.GetCurrentMethod(), token, deviceID, name, deviceTypeID, groupID, page);
                e(this, args);
                devices = args.Devices;
                // TotalDevices and IsLastPage come from the handler; for example, a handler could
                // report 45 devices with IsLastPage false so the client asks for the next page.
                totalDevices = args.TotalDevices;
                isLastPage = args.IsLastPage;
                return args.ReturnValue;
            }
            else
            {
                devices = null;
                // The defaults of zero devices and isLastPage true give a paging client a stopping
                // point when no handler is attached.
                totalDevices = 0;
                isLastPage = true;
                return Result.NoHandler;
            }
        }
        #endregion

        #region Add Device

        public event EventHandler<OnAddDeviceEventArgs> OnAddDevice;
        Result IClientSocket.AddDevice(byte[] token, ref Device device)
        {
            var e = OnAddDevice;
            if (e != null)
            {
                var args = new OnAddDeviceEventArgs(MethodBase.GetCurrentMethod(), token, device);
                e(this, args);
                // The caller's device reference is overwritten with the Device found on the args
                // after the handlers run.
                device = args.Device;
                return args.ReturnValue;
            }
            return Result.NoHandler;
        }
        #endregion

        #region Edit Device

        public event EventHandler<OnEditDeviceEventArgs> OnEditDevice;
        /// <summary>
        /// As with EditGroup, both device versions go to the handler and only the Result comes
        /// back.
        /// </summary>
        Result IClientSocket.EditDevice(byte[] token, Device originalDevice, Device newDevice)
        {
            var e = OnEditDevice;
            if (e != null)
            {
                var args = new OnEditDeviceEventArgs(MethodBase.GetCurrentMethod(), token, originalDevice, newDevice);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.NoHandler;
        }
        #endregion

        #region Get Device Info
        public event EventHandler<OnGetDeviceInfoEventArgs> OnGetDeviceInfo;
        Result IClientSocket.GetDeviceInfo(byte[] token, int deviceID, bool isConnect, out DeviceInfo deviceInfo)
        {
            var e = OnGetDeviceInfo;
            if (e != null)
            {
                // The isConnect flag is forwarded untouched; what it changes is up to the handler.
                var args = new OnGetDeviceInfoEventArgs(MethodBase.GetCurrentMethod(),token,deviceID,isConnect);
                e(this, args);
                deviceInfo = args.DeviceInfo;
                return args.ReturnValue;
            }
            else
            {
                // The no-handler branch sets deviceInfo to null to meet the out parameter rule.
                deviceInfo = null;
                return Result.NoHandler;
            }
        }
        #endregion

        #region Remove Device
        public event EventHandler<OnRemoveDeviceEventArgs> OnRemoveDevice;
        Result IClientSocket.RemoveDevice(byte[] token, Device device)
        {
            var e = OnRemoveDevice;
            if (e != null)
            {
                // The device to remove is passed as given, with no check made here.
                var args = new OnRemoveDeviceEventArgs(MethodBase.GetCurrentMethod(), token, device);
                e(this, args);
                return args.ReturnValue;
            }
            return Result.NoHandler;
        }
        #endregion

        #region Get Device Types
        /// <summary>
        /// The event is named OnGetDeviceType while the operation is GetDeviceTypes; subscribers
        /// must attach to this singular name.
        /// </summary>
        public event EventHandler<OnGetDeviceTypeEventArgs> OnGetDeviceType;
        Result IClientSocket.GetDeviceTypes(byte[] token, int? id, out List<DeviceType> deviceTypes)
        {
            // Same local-copy pattern as the other operations, which avoids the race between the
            // null check and the invoke.
            var e = OnGetDeviceType;
            if (e != null)
            {
                var args = new OnGetDeviceTypeEventArgs(MethodBase.GetCurrentMethod(), token, id);
                e(this, args);
                deviceTypes = args.DeviceTypes;
                return args.ReturnValue;
            }
            else
            {
                deviceTypes = null;
                return Result.NoHandler;
            }
        }
        #endregion
    }
}
