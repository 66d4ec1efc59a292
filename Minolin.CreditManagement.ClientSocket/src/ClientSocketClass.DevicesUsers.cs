/*
 * Exposes the device, device-category, device-type, access, access-template, user and settlement
 * operations of the IClientSocket contract as members of this client class, and each member
 * forwards to the same-named member of the base class's Channel. Most operations come in three
 * forms: a synchronous call that returns a Result plus out or ref values, a Begin/End pair in the
 * IAsyncResult pattern, and an XxxAsync method that reports through an XxxCompleted event. Each
 * Async form packs its arguments into an object array. It hands InvokeAsync a begin delegate that
 * unpacks that array by position, an end delegate that packs the Result and returned values into a
 * second array, the event's current handlers and the caller's user state. The members here keep no
 * state besides the event fields, and every operation takes the byte[] token as its first
 * argument.
 */
namespace Minolin.CreditManagement.ClientSocket
{
    using System;
    using Solmevel;
    using System.Collections.Generic;
    using Solmevel.ServiceModel;

    public partial class ClientSocketClass : WcfClientBase<IClientSocket, System.ServiceModel.BasicHttpBinding>, IClientSocket
    {
        /// <summary>
        /// Starts the device query. Any filter given as null is forwarded as null. The IAsyncResult
        /// returned must later be passed to EndGetDevices to collect the list.
        /// </summary>
        public System.IAsyncResult BeginGetDevices(byte[] token, string name, System.Nullable<byte> categoryID, System.Nullable<int> typeID, string ip, System.Nullable<bool> isLocalDevice, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetDevices(token, name, categoryID, typeID, ip, isLocalDevice, callback, asyncState);
        }

        /// <summary>
        /// Completes a BeginGetDevices call. The device list arrives through the out parameter and
        /// the Result comes back as the return value. In the IAsyncResult pattern, each
        /// IAsyncResult from the matching Begin call is ended once.
        /// </summary>
        public Result EndGetDevices(out List<Minolin.CreditManagement.ClientSocket.Device> devices, System.IAsyncResult result)
        {
            return base.Channel.EndGetDevices(out devices, result);
        }

        /// <summary>
        /// AddDeviceAsync reads this event when it runs and passes the delegate value to
        /// InvokeAsync. Delegates are immutable, so handlers subscribed after that call starts are
        /// not part of it; subscribe before calling.
        /// </summary>
        public event EventHandler<AddDeviceCompletedEventArgs> AddDeviceCompleted;

        /// <summary>
        /// Synchronous add that sends the device and its relay details list together in one call.
        /// The new device's ID comes back through the out parameter.
        /// </summary>
        public Result AddDevice(byte[] token, Minolin.CreditManagement.ClientSocket.Device device, List<Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel> relayDetailsList, out int deviceID)
        {
            return base.Channel.AddDevice(token, device, relayDetailsList, out deviceID);
        }

        /// <summary>
        /// The arguments travel in the final object array instead of being captured by the lambdas,
        /// and the begin delegate reads them back by index: 0 token, 1 device, 2 relayDetailsList.
        /// If that array is reordered without changing the casts, a cast throws
        /// InvalidCastException or a value reaches the wrong parameter.
        /// </summary>
        public void AddDeviceAsync(byte[] token, Minolin.CreditManagement.ClientSocket.Device device, List<Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel> relayDetailsList, object userState = null)
        {
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) => base.Channel.BeginAddDevice((byte[])args[0], (Minolin.CreditManagement.ClientSocket.Device)args[1], (List<Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel>)args[2], callback, state))), ((EndOperationDelegate)((asyncResult) =>
            {
                // An out local needs no initial value, because EndAddDevice assigns deviceID
                // before this lambda reads it.
                int deviceID;

                var result = base.Channel.EndAddDevice(out deviceID, asyncResult);

                // The Result sits first and deviceID second. The array is untyped, so this
                // position order is the only thing that tells the values apart.
                return new object[] {
                        result,
                        deviceID};
            })), this.AddDeviceCompleted, userState, new object[] {
                        token,
                        device,
                        relayDetailsList});
        }

        /// <summary>
        /// The Begin/End pair for adding a device; EndAddDevice later yields the ID that the
        /// synchronous form returns directly.
        /// </summary>
        public System.IAsyncResult BeginAddDevice(byte[] token, Minolin.CreditManagement.ClientSocket.Device device, List<Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel> relayDetailsList, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginAddDevice(token, device, relayDetailsList, callback, asyncState);
        }

        /// <summary>
        /// deviceID is taken from the completed call identified by result.
        /// </summary>
        public Result EndAddDevice(out int deviceID, System.IAsyncResult result)
        {
            return base.Channel.EndAddDevice(out deviceID, result);
        }

        /// <summary>
        /// EditDeviceAsync hands this event to InvokeAsync, and its end delegate's array carries
        /// the Result, the device and the relay details list in that order.
        /// </summary>
        public event EventHandler<EditDeviceCompletedEventArgs> EditDeviceCompleted;

        /// <summary>
        /// Sends both the edited and the original device and relay list. device and
        /// relayDetailsList are ref, so the caller's variables may be replaced by values the
        /// channel writes back. The original copies are passed by value only.
        /// </summary>
        public Result EditDevice(byte[] token, ref Minolin.CreditManagement.ClientSocket.Device device, Minolin.CreditManagement.ClientSocket.Device originalDevice, ref List<Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel> relayDetailsList, List<Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel> originalRelayDetailsList)
        {
            return base.Channel.EditDevice(token, ref device, originalDevice, ref relayDetailsList, originalRelayDetailsList);
        }

        /// <summary>
        /// The ref parameters are only read here, because a C# lambda cannot capture a ref
        /// parameter. Their current values are boxed into the args array, and this method never
        /// reassigns the caller's device or relayDetailsList variables. Updated values reach
        /// handlers only through the end delegate's array. The args indices are 0 token, 1 device,
        /// 2 originalDevice, 3 relayDetailsList and 4 originalRelayDetailsList.
        /// </summary>
        public void EditDeviceAsync(byte[] token, ref Minolin.CreditManagement.ClientSocket.Device device, Minolin.CreditManagement.ClientSocket.Device originalDevice, ref List<Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel> relayDetailsList, List<Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel> originalRelayDetailsList, object userState = null)
        {
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) =>
            {
                // A cast of an array element is not a variable and cannot be passed by ref, so
                // copying it into a local makes the ref argument legal.
                var tmpResult1 = (Minolin.CreditManagement.ClientSocket.Device)args[1];

                // The same local copy is made for the relay list held at index 3.
                var tmpResult2 = (List<Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel>)args[3];

                // Nothing reads the two ref locals after this call, so any value BeginEditDevice
                // writes back through them is dropped. Only the IAsyncResult is returned.
                return base.Channel.BeginEditDevice((byte[])args[0], ref tmpResult1, (Minolin.CreditManagement.ClientSocket.Device)args[2], ref tmpResult2, (List<Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel>)args[4], callback, state);
            })), ((EndOperationDelegate)((asyncResult) =>
            {
                // Ref arguments must be definitely assigned, so both locals start at their default
                // values, and EndEditDevice then supplies the real ones.
                Minolin.CreditManagement.ClientSocket.Device tmpResult1 = default(Minolin.CreditManagement.ClientSocket.Device);

                List<Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel> tmpResult2 = default(List<Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel>);

                // Fills the two ref locals with the device and relay list from the completed call.
                var result = base.Channel.EndEditDevice(ref tmpResult1, ref tmpResult2, asyncResult);

                // The order Result, device, relay list mirrors the ref parameters of
                // EndEditDevice, with the Result placed first.
                return new object[] {
                        result,
                        tmpResult1,
                        tmpResult2};
            })), this.EditDeviceCompleted, userState, new object[] {
                        token,
                        device,
                        originalDevice,
                        relayDetailsList,
                        originalRelayDetailsList});
        }

        /// <summary>
        /// The Begin form keeps the ref signature of the contract, so the channel call can write to
        /// the caller's device and relay list variables before this method returns.
        /// </summary>
        public System.IAsyncResult BeginEditDevice(byte[] token, ref Minolin.CreditManagement.ClientSocket.Device device, Minolin.CreditManagement.ClientSocket.Device originalDevice, ref List<Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel> relayDetailsList, List<Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel> originalRelayDetailsList, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginEditDevice(token, ref device, originalDevice, ref relayDetailsList, originalRelayDetailsList, callback, asyncState);
        }

        /// <summary>
        /// The incoming values of the ref arguments go to the channel, and the arguments then
        /// receive the updated device and relay list from the completed call.
        /// </summary>
        public Result EndEditDevice(ref Minolin.CreditManagement.ClientSocket.Device device, ref List<Minolin.CreditManagement.ClientSocket.RelayDetailsDataModel> relayDetailsList, System.IAsyncResult result)
        {
            return base.Channel.EndEditDevice(ref device, ref relayDetailsList, result);
        }

        /// <summary>
        /// RemoveDeviceAsync hands this event to InvokeAsync, and its result array carries the
        /// Result followed by the device.
        /// </summary>
        public event EventHandler<RemoveDeviceCompletedEventArgs> RemoveDeviceCompleted;

        /// <summary>
        /// device is passed by ref, so after the call the caller's variable holds whatever the
        /// channel left there.
        /// </summary>
        public Result RemoveDevice(byte[] token, ref Minolin.CreditManagement.ClientSocket.Device device)
        {
            return base.Channel.RemoveDevice(token, ref device);
        }

        /// <summary>
        /// Uses the same boxing scheme as EditDeviceAsync, with index 0 holding the token and index
        /// 1 the device. The caller's device variable is left as it was when the method returns.
        /// </summary>
        public void RemoveDeviceAsync(byte[] token, ref Minolin.CreditManagement.ClientSocket.Device device, object userState = null)
        {
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) =>
            {
                // A local copy is needed so that the boxed device can be passed by ref.
                var tmpResult1 = (Minolin.CreditManagement.ClientSocket.Device)args[1];

                return base.Channel.BeginRemoveDevice((byte[])args[0], ref tmpResult1, callback, state);
            })), ((EndOperationDelegate)((asyncResult) =>
            {
                // The default value satisfies definite assignment for the ref argument, and
                // EndRemoveDevice then supplies the device from the completed call.
                Minolin.CreditManagement.ClientSocket.Device tmpResult1 = default(Minolin.CreditManagement.ClientSocket.Device);

                var result = base.Channel.EndRemoveDevice(ref tmpResult1, asyncResult);

                // Handlers receive the Result first, then the device returned by the service.
                return new object[] {
                        result,
                        tmpResult1};
            })), this.RemoveDeviceCompleted, userState, new object[] {
                        token,
                        device});
        }

        /// <summary>
        /// The ref device lets the channel write into the caller's variable during the Begin call.
        /// </summary>
        public System.IAsyncResult BeginRemoveDevice(byte[] token, ref Minolin.CreditManagement.ClientSocket.Device device, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRemoveDevice(token, ref device, callback, asyncState);
        }

        /// <summary>
        /// On completion the channel can replace the device through the ref argument.
        /// </summary>
        public Result EndRemoveDevice(ref Minolin.CreditManagement.ClientSocket.Device device, System.IAsyncResult result)
        {
            return base.Channel.EndRemoveDevice(ref device, result);
        }

        /// <summary>
        /// GetDeviceItemsAsync hands this event to InvokeAsync; its result array holds the Result
        /// and then the item list.
        /// </summary>
        public event EventHandler<GetDeviceItemsCompletedEventArgs> GetDeviceItemsCompleted;

        /// <summary>
        /// Returns the items of the one device selected by deviceID.
        /// </summary>
        public Result GetDeviceItems(byte[] token, int deviceID, out List<Minolin.CreditManagement.ClientSocket.Item> items)
        {
            return base.Channel.GetDeviceItems(token, deviceID, out items);
        }

        /// <summary>
        /// deviceID sits at index 1 boxed as int, and the begin delegate's (int) cast unboxes it.
        /// Any other boxed numeric type at that position would throw InvalidCastException, because
        /// unboxing requires the exact type.
        /// </summary>
        public void GetDeviceItemsAsync(byte[] token, int deviceID, object userState = null)
        {
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) => base.Channel.BeginGetDeviceItems((byte[])args[0], (int)args[1], callback, state))), ((EndOperationDelegate)((asyncResult) =>
            {
                List<Minolin.CreditManagement.ClientSocket.Item> items;

                // EndGetDeviceItems assigns the items list before it is packed into the array.
                var result = base.Channel.EndGetDeviceItems(out items, asyncResult);

                return new object[] {
                        result,
                        items};
            })), this.GetDeviceItemsCompleted, userState, new object[] {
                        token,
                        deviceID});
        }

        /// <summary>
        /// Begin form of the per-device item query, using the same deviceID as the synchronous
        /// call.
        /// </summary>
        public System.IAsyncResult BeginGetDeviceItems(byte[] token, int deviceID, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetDeviceItems(token, deviceID, callback, asyncState);
        }

        /// <summary>
        /// The item list comes back through the out parameter of the completed call.
        /// </summary>
        public Result EndGetDeviceItems(out List<Minolin.CreditManagement.ClientSocket.Item> items, System.IAsyncResult result)
        {
            return base.Channel.EndGetDeviceItems(out items, result);
        }

        /// <summary>
        /// GetDeviceCategoriesAsync hands this event to InvokeAsync; its result array is the Result
        /// followed by the category list.
        /// </summary>
        public event EventHandler<GetDeviceCategoriesCompletedEventArgs> GetDeviceCategoriesCompleted;

        /// <summary>
        /// Takes no filter besides the token.
        /// </summary>
        public Result GetDeviceCategories(byte[] token, out List<Minolin.CreditManagement.ClientSocket.DeviceCategory> deviceCategories)
        {
            return base.Channel.GetDeviceCategories(token, out deviceCategories);
        }

        /// <summary>
        /// The args array holds only the token, at index 0.
        /// </summary>
        public void GetDeviceCategoriesAsync(byte[] token, object userState = null)
        {
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) => base.Channel.BeginGetDeviceCategories((byte[])args[0], callback, state))), ((EndOperationDelegate)((asyncResult) =>
            {
                List<Minolin.CreditManagement.ClientSocket.DeviceCategory> deviceCategories;

                // The category list is taken from the completed call before boxing.
                var result = base.Channel.EndGetDeviceCategories(out deviceCategories, asyncResult);

                return new object[] {
                        result,
                        deviceCategories};
            })), this.GetDeviceCategoriesCompleted, userState, new object[] {
                        token});
        }

        /// <summary>
        /// Begin form of the category query; only the token is sent.
        /// </summary>
        public System.IAsyncResult BeginGetDeviceCategories(byte[] token, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetDeviceCategories(token, callback, asyncState);
        }

        /// <summary>
        /// Collects the category list for a completed BeginGetDeviceCategories.
        /// </summary>
        public Result EndGetDeviceCategories(out List<Minolin.CreditManagement.ClientSocket.DeviceCategory> deviceCategories, System.IAsyncResult result)
        {
            return base.Channel.EndGetDeviceCategories(out deviceCategories, result);
        }

        /// <summary>
        /// GetDeviceTypesAsync hands this event to InvokeAsync; its result array is the Result
        /// followed by the type list.
        /// </summary>
        public event EventHandler<GetDeviceTypesCompletedEventArgs> GetDeviceTypesCompleted;

        /// <summary>
        /// categoryID is nullable, and a null value is forwarded unchanged.
        /// </summary>
        public Result GetDeviceTypes(byte[] token, System.Nullable<byte> categoryID, out List<Minolin.CreditManagement.ClientSocket.DeviceType> deviceTypes)
        {
            return base.Channel.GetDeviceTypes(token, categoryID, out deviceTypes);
        }

        /// <summary>
        /// categoryID defaults to null. Boxing a null Nullable&lt;byte&gt; yields a null reference,
        /// and the (Nullable&lt;byte&gt;) cast in the begin delegate turns it back into an empty
        /// nullable instead of throwing. So GetDeviceTypesAsync(token) builds args {token, null}
        /// and forwards a null categoryID.
        /// </summary>
        public void GetDeviceTypesAsync(byte[] token, System.Nullable<byte> categoryID = null, object userState = null)
        {
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) => base.Channel.BeginGetDeviceTypes((byte[])args[0], (System.Nullable<byte>)args[1], callback, state))), ((EndOperationDelegate)((asyncResult) =>
            {
                List<Minolin.CreditManagement.ClientSocket.DeviceType> deviceTypes;

                // The type list is assigned by the completed call and then returned second in the
                // array.
                var result = base.Channel.EndGetDeviceTypes(out deviceTypes, asyncResult);

                return new object[] {
                        result,
                        deviceTypes};
            })), this.GetDeviceTypesCompleted, userState, new object[] {
                        token,
                        categoryID});
        }

        /// <summary>
        /// Begin form of the type query with the optional category filter.
        /// </summary>
        public System.IAsyncResult BeginGetDeviceTypes(byte[] token, System.Nullable<byte> categoryID, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetDeviceTypes(token, categoryID, callback, asyncState);
        }

        /// <summary>
        /// Collects the device types for a completed BeginGetDeviceTypes.
        /// </summary>
        public Result EndGetDeviceTypes(out List<Minolin.CreditManagement.ClientSocket.DeviceType> deviceTypes, System.IAsyncResult result)
        {
            return base.Channel.EndGetDeviceTypes(out deviceTypes, result);
        }

        /// <summary>
        /// GetAccessesAsync hands this event to InvokeAsync; its result array is the Result
        /// followed by the access list.
        /// </summary>
        public event EventHandler<GetAccessesCompletedEventArgs> GetAccessesCompleted;

        /// <summary>
        /// Takes only the token and returns the access list through the out parameter.
        /// </summary>
        public Result GetAccesses(byte[] token, out List<Minolin.CreditManagement.ClientSocket.Access> accesses)
        {
            return base.Channel.GetAccesses(token, out accesses);
        }

        /// <summary>
        /// The args array holds just the token; the end delegate returns the Result and the access
        /// list.
        /// </summary>
        public void GetAccessesAsync(byte[] token, object userState = null)
        {
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) => base.Channel.BeginGetAccesses((byte[])args[0], callback, state))), ((EndOperationDelegate)((asyncResult) =>
            {
                List<Minolin.CreditManagement.ClientSocket.Access> accesses;

                var result = base.Channel.EndGetAccesses(out accesses, asyncResult);

                return new object[] {
                        result,
                        accesses};
            })), this.GetAccessesCompleted, userState, new object[] {
                        token});
        }

        /// <summary>
        /// Begin form of the access query.
        /// </summary>
        public System.IAsyncResult BeginGetAccesses(byte[] token, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetAccesses(token, callback, asyncState);
        }

        /// <summary>
        /// Collects the access list for a completed BeginGetAccesses.
        /// </summary>
        public Result EndGetAccesses(out List<Minolin.CreditManagement.ClientSocket.Access> accesses, System.IAsyncResult result)
        {
            return base.Channel.EndGetAccesses(out accesses, result);
        }

        /// <summary>
        /// GetAccessTemplatesAsync hands this event to InvokeAsync; its result array is the Result
        /// followed by the template list.
        /// </summary>
        public event EventHandler<GetAccessTemplatesCompletedEventArgs> GetAccessTemplatesCompleted;

        /// <summary>
        /// Takes only the token and returns the template list through the out parameter.
        /// </summary>
        public Result GetAccessTemplates(byte[] token, out List<Minolin.CreditManagement.ClientSocket.AccessTemplate> accessTemplates)
        {
            return base.Channel.GetAccessTemplates(token, out accessTemplates);
        }

        /// <summary>
        /// Same single-token layout as GetAccessesAsync, but for access templates.
        /// </summary>
        public void GetAccessTemplatesAsync(byte[] token, object userState = null)
        {
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) => base.Channel.BeginGetAccessTemplates((byte[])args[0], callback, state))), ((EndOperationDelegate)((asyncResult) =>
            {
                List<Minolin.CreditManagement.ClientSocket.AccessTemplate> accessTemplates;

                var result = base.Channel.EndGetAccessTemplates(out accessTemplates, asyncResult);

                return new object[] {
                        result,
                        accessTemplates};
            })), this.GetAccessTemplatesCompleted, userState, new object[] {
                        token});
        }

        /// <summary>
        /// Begin form of the template query.
        /// </summary>
        public System.IAsyncResult BeginGetAccessTemplates(byte[] token, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetAccessTemplates(token, callback, asyncState);
        }

        /// <summary>
        /// Collects the template list for a completed BeginGetAccessTemplates.
        /// </summary>
        public Result EndGetAccessTemplates(out List<Minolin.CreditManagement.ClientSocket.AccessTemplate> accessTemplates, System.IAsyncResult result)
        {
            return base.Channel.EndGetAccessTemplates(out accessTemplates, result);
        }

        /// <summary>
        /// AddAccessTemplateAsync hands this event to InvokeAsync; its result array is the Result
        /// followed by the new template ID.
        /// </summary>
        public event EventHandler<AddAccessTemplateCompletedEventArgs> AddAccessTemplateCompleted;

        /// <summary>
        /// Same shape as AddDevice and AddUser: the new record's ID comes back through an out int.
        /// </summary>
        public Result AddAccessTemplate(byte[] token, Minolin.CreditManagement.ClientSocket.AccessTemplate accessTemplate, out int accessTemplateID)
        {
            return base.Channel.AddAccessTemplate(token, accessTemplate, out accessTemplateID);
        }

        /// <summary>
        /// args holds the token at 0 and the template at 1. The end delegate boxes the int ID
        /// behind the Result.
        /// </summary>
        public void AddAccessTemplateAsync(byte[] token, Minolin.CreditManagement.ClientSocket.AccessTemplate accessTemplate, object userState = null)
        {
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) => base.Channel.BeginAddAccessTemplate((byte[])args[0], (Minolin.CreditManagement.ClientSocket.AccessTemplate)args[1], callback, state))), ((EndOperationDelegate)((asyncResult) =>
            {
                int accessTemplateID;

                var result = base.Channel.EndAddAccessTemplate(out accessTemplateID, asyncResult);

                return new object[] {
                        result,
                        accessTemplateID};
            })), this.AddAccessTemplateCompleted, userState, new object[] {
                        token,
                        accessTemplate});
        }

        /// <summary>
        /// Begin form of the template add; the ID is collected by EndAddAccessTemplate.
        /// </summary>
        public System.IAsyncResult BeginAddAccessTemplate(byte[] token, Minolin.CreditManagement.ClientSocket.AccessTemplate accessTemplate, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginAddAccessTemplate(token, accessTemplate, callback, asyncState);
        }

        /// <summary>
        /// accessTemplateID is taken from the completed call identified by result.
        /// </summary>
        public Result EndAddAccessTemplate(out int accessTemplateID, System.IAsyncResult result)
        {
            return base.Channel.EndAddAccessTemplate(out accessTemplateID, result);
        }

        /// <summary>
        /// EditAccessTemplateAsync hands this event to InvokeAsync; its result array carries the
        /// Result and the template from the completed call.
        /// </summary>
        public event EventHandler<EditAccessTemplateCompletedEventArgs> EditAccessTemplateCompleted;

        /// <summary>
        /// The edited template is passed by ref and the original by value, the same pattern as
        /// EditDevice and EditUser.
        /// </summary>
        public Result EditAccessTemplate(byte[] token, ref Minolin.CreditManagement.ClientSocket.AccessTemplate accessTemplate, Minolin.CreditManagement.ClientSocket.AccessTemplate originalAccessTemplate)
        {
            return base.Channel.EditAccessTemplate(token, ref accessTemplate, originalAccessTemplate);
        }

        /// <summary>
        /// As in EditDeviceAsync, accessTemplate is boxed at index 1 and never written back to the
        /// caller's variable. Index 2 holds the original template, and the updated template reaches
        /// handlers only through the end delegate's array.
        /// </summary>
        public void EditAccessTemplateAsync(byte[] token, ref Minolin.CreditManagement.ClientSocket.AccessTemplate accessTemplate, Minolin.CreditManagement.ClientSocket.AccessTemplate originalAccessTemplate, object userState = null)
        {
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) =>
            {
                // Local copy so that the boxed template can be passed by ref.
                var tmpResult1 = (Minolin.CreditManagement.ClientSocket.AccessTemplate)args[1];

                return base.Channel.BeginEditAccessTemplate((byte[])args[0], ref tmpResult1, (Minolin.CreditManagement.ClientSocket.AccessTemplate)args[2], callback, state);
            })), ((EndOperationDelegate)((asyncResult) =>
            {
                // Starts at the default value to meet definite assignment, and the End call then
                // writes the returned template into it.
                Minolin.CreditManagement.ClientSocket.AccessTemplate tmpResult1 = default(Minolin.CreditManagement.ClientSocket.AccessTemplate);

                var result = base.Channel.EndEditAccessTemplate(ref tmpResult1, asyncResult);

                return new object[] {
                        result,
                        tmpResult1};
            })), this.EditAccessTemplateCompleted, userState, new object[] {
                        token,
                        accessTemplate,
                        originalAccessTemplate});
        }

        /// <summary>
        /// The ref template lets the channel write into the caller's variable during the Begin
        /// call.
        /// </summary>
        public System.IAsyncResult BeginEditAccessTemplate(byte[] token, ref Minolin.CreditManagement.ClientSocket.AccessTemplate accessTemplate, Minolin.CreditManagement.ClientSocket.AccessTemplate originalAccessTemplate, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginEditAccessTemplate(token, ref accessTemplate, originalAccessTemplate, callback, asyncState);
        }

        /// <summary>
        /// The completed call can replace the template through the ref argument.
        /// </summary>
        public Result EndEditAccessTemplate(ref Minolin.CreditManagement.ClientSocket.AccessTemplate accessTemplate, System.IAsyncResult result)
        {
            return base.Channel.EndEditAccessTemplate(ref accessTemplate, result);
        }

        /// <summary>
        /// RemoveAccessTemplateAsync hands this event to InvokeAsync; its result array is the
        /// Result followed by the template.
        /// </summary>
        public event EventHandler<RemoveAccessTemplateCompletedEventArgs> RemoveAccessTemplateCompleted;

        /// <summary>
        /// The template goes by ref, so the caller's variable may change after the call.
        /// </summary>
        public Result RemoveAccessTemplate(byte[] token, ref Minolin.CreditManagement.ClientSocket.AccessTemplate accessTemplate)
        {
            return base.Channel.RemoveAccessTemplate(token, ref accessTemplate);
        }

        /// <summary>
        /// The boxing layout is 0 token and 1 accessTemplate; the caller's variable is left as it
        /// was.
        /// </summary>
        public void RemoveAccessTemplateAsync(byte[] token, ref Minolin.CreditManagement.ClientSocket.AccessTemplate accessTemplate, object userState = null)
        {
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) =>
            {
                // Local copy needed for the ref argument.
                var tmpResult1 = (Minolin.CreditManagement.ClientSocket.AccessTemplate)args[1];

                return base.Channel.BeginRemoveAccessTemplate((byte[])args[0], ref tmpResult1, callback, state);
            })), ((EndOperationDelegate)((asyncResult) =>
            {
                // The default value satisfies definite assignment until EndRemoveAccessTemplate
                // supplies the template.
                Minolin.CreditManagement.ClientSocket.AccessTemplate tmpResult1 = default(Minolin.CreditManagement.ClientSocket.AccessTemplate);

                var result = base.Channel.EndRemoveAccessTemplate(ref tmpResult1, asyncResult);

                return new object[] {
                        result,
                        tmpResult1};
            })), this.RemoveAccessTemplateCompleted, userState, new object[] {
                        token,
                        accessTemplate});
        }

        /// <summary>
        /// Begin form of template removal, keeping the ref parameter.
        /// </summary>
        public System.IAsyncResult BeginRemoveAccessTemplate(byte[] token, ref Minolin.CreditManagement.ClientSocket.AccessTemplate accessTemplate, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRemoveAccessTemplate(token, ref accessTemplate, callback, asyncState);
        }

        /// <summary>
        /// The template from the completed call comes back through the ref argument.
        /// </summary>
        public Result EndRemoveAccessTemplate(ref Minolin.CreditManagement.ClientSocket.AccessTemplate accessTemplate, System.IAsyncResult result)
        {
            return base.Channel.EndRemoveAccessTemplate(ref accessTemplate, result);
        }

        /// <summary>
        /// GetUsersAsync hands this event to InvokeAsync; its result array is the Result followed
        /// by the user list.
        /// </summary>
        public event EventHandler<GetUsersCompletedEventArgs> GetUsersCompleted;

        /// <summary>
        /// All five filters are forwarded as given, and each string or nullable may be null.
        /// </summary>
        public Result GetUsers(byte[] token, string firstName, string lastName, string userName, System.Nullable<int> accessTemplateID, System.Nullable<bool> status, out List<Minolin.CreditManagement.ClientSocket.User> users)
        {
            return base.Channel.GetUsers(token, firstName, lastName, userName, accessTemplateID, status, out users);
        }

        /// <summary>
        /// Worked case: GetUsersAsync(token) builds args {token, null, null, null, null, null}. The
        /// string casts and the Nullable&lt;int&gt; and Nullable&lt;bool&gt; casts all accept null,
        /// so the begin delegate forwards six values with every filter null.
        /// </summary>
        public void GetUsersAsync(byte[] token, string firstName = null, string lastName = null, string userName = null, System.Nullable<int> accessTemplateID = null, System.Nullable<bool> status = null, object userState = null)
        {
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) => base.Channel.BeginGetUsers((byte[])args[0], (string)args[1], (string)args[2], (string)args[3], (System.Nullable<int>)args[4], (System.Nullable<bool>)args[5], callback, state))), ((EndOperationDelegate)((asyncResult) =>
            {
                List<Minolin.CreditManagement.ClientSocket.User> users;

                // The user list is assigned by the completed call and boxed second.
                var result = base.Channel.EndGetUsers(out users, asyncResult);

                return new object[] {
                        result,
                        users};
            })), this.GetUsersCompleted, userState, new object[] {
                        token,
                        firstName,
                        lastName,
                        userName,
                        accessTemplateID,
                        status});
        }

        /// <summary>
        /// Begin form of the user query with the same five filters.
        /// </summary>
        public System.IAsyncResult BeginGetUsers(byte[] token, string firstName, string lastName, string userName, System.Nullable<int> accessTemplateID, System.Nullable<bool> status, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetUsers(token, firstName, lastName, userName, accessTemplateID, status, callback, asyncState);
        }

        /// <summary>
        /// Collects the user list for a completed BeginGetUsers.
        /// </summary>
        public Result EndGetUsers(out List<Minolin.CreditManagement.ClientSocket.User> users, System.IAsyncResult result)
        {
            return base.Channel.EndGetUsers(out users, result);
        }

        /// <summary>
        /// AddUserAsync hands this event to InvokeAsync; its result array is the Result followed by
        /// the new user's ID.
        /// </summary>
        public event EventHandler<AddUserCompletedEventArgs> AddUserCompleted;

        /// <summary>
        /// The new user's ID comes back through the out parameter.
        /// </summary>
        public Result AddUser(byte[] token, Minolin.CreditManagement.ClientSocket.User user, out int userID)
        {
            return base.Channel.AddUser(token, user, out userID);
        }

        /// <summary>
        /// args holds the token at 0 and the user at 1; the end delegate returns the Result and the
        /// int ID.
        /// </summary>
        public void AddUserAsync(byte[] token, Minolin.CreditManagement.ClientSocket.User user, object userState = null)
        {
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) => base.Channel.BeginAddUser((byte[])args[0], (Minolin.CreditManagement.ClientSocket.User)args[1], callback, state))), ((EndOperationDelegate)((asyncResult) =>
            {
                int userID;

                var result = base.Channel.EndAddUser(out userID, asyncResult);

                return new object[] {
                        result,
                        userID};
            })), this.AddUserCompleted, userState, new object[] {
                        token,
                        user});
        }

        /// <summary>
        /// Begin form of the user add.
        /// </summary>
        public System.IAsyncResult BeginAddUser(byte[] token, Minolin.CreditManagement.ClientSocket.User user, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginAddUser(token, user, callback, asyncState);
        }

        /// <summary>
        /// userID is taken from the completed call identified by result.
        /// </summary>
        public Result EndAddUser(out int userID, System.IAsyncResult result)
        {
            return base.Channel.EndAddUser(out userID, result);
        }

        /// <summary>
        /// EditUserAsync hands this event to InvokeAsync; its result array carries the Result and
        /// the user from the completed call.
        /// </summary>
        public event EventHandler<EditUserCompletedEventArgs> EditUserCompleted;

        /// <summary>
        /// The edited user goes by ref and the original by value, so the caller's user variable may
        /// be replaced.
        /// </summary>
        public Result EditUser(byte[] token, ref Minolin.CreditManagement.ClientSocket.User user, Minolin.CreditManagement.ClientSocket.User originalUser)
        {
            return base.Channel.EditUser(token, ref user, originalUser);
        }

        /// <summary>
        /// user is boxed at index 1 and originalUser at index 2. The caller's user variable is not
        /// reassigned, so the updated user reaches handlers only through the result array.
        /// </summary>
        public void EditUserAsync(byte[] token, ref Minolin.CreditManagement.ClientSocket.User user, Minolin.CreditManagement.ClientSocket.User originalUser, object userState = null)
        {
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) =>
            {
                // Local copy so that the boxed user can be passed by ref.
                var tmpResult1 = (Minolin.CreditManagement.ClientSocket.User)args[1];

                return base.Channel.BeginEditUser((byte[])args[0], ref tmpResult1, (Minolin.CreditManagement.ClientSocket.User)args[2], callback, state);
            })), ((EndOperationDelegate)((asyncResult) =>
            {
                // Starts at the default value and is then filled by EndEditUser.
                Minolin.CreditManagement.ClientSocket.User tmpResult1 = default(Minolin.CreditManagement.ClientSocket.User);

                var result = base.Channel.EndEditUser(ref tmpResult1, asyncResult);

                return new object[] {
                        result,
                        tmpResult1};
            })), this.EditUserCompleted, userState, new object[] {
                        token,
                        user,
                        originalUser});
        }

        /// <summary>
        /// The ref user lets the channel write into the caller's variable during the Begin call.
        /// </summary>
        public System.IAsyncResult BeginEditUser(byte[] token, ref Minolin.CreditManagement.ClientSocket.User user, Minolin.CreditManagement.ClientSocket.User originalUser, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginEditUser(token, ref user, originalUser, callback, asyncState);
        }

        /// <summary>
        /// The updated user from the completed call comes back through the ref argument.
        /// </summary>
        public Result EndEditUser(ref Minolin.CreditManagement.ClientSocket.User user, System.IAsyncResult result)
        {
            return base.Channel.EndEditUser(ref user, result);
        }

        /// <summary>
        /// RemoveUserAsync hands this event to InvokeAsync; its result array is the Result followed
        /// by the user.
        /// </summary>
        public event EventHandler<RemoveUserCompletedEventArgs> RemoveUserCompleted;

        /// <summary>
        /// user is passed by ref, so the caller's variable may hold a different value afterwards.
        /// </summary>
        public Result RemoveUser(byte[] token, ref Minolin.CreditManagement.ClientSocket.User user)
        {
            return base.Channel.RemoveUser(token, ref user);
        }

        /// <summary>
        /// The boxing layout is 0 token and 1 user; this method leaves the caller's variable
        /// unchanged.
        /// </summary>
        public void RemoveUserAsync(byte[] token, ref Minolin.CreditManagement.ClientSocket.User user, object userState = null)
        {
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) =>
            {
                // Local copy needed for the ref argument.
                var tmpResult1 = (Minolin.CreditManagement.ClientSocket.User)args[1];

                return base.Channel.BeginRemoveUser((byte[])args[0], ref tmpResult1, callback, state);
            })), ((EndOperationDelegate)((asyncResult) =>
            {
                // The default value satisfies definite assignment until EndRemoveUser supplies the
                // user.
                Minolin.CreditManagement.ClientSocket.User tmpResult1 = default(Minolin.CreditManagement.ClientSocket.User);

                var result = base.Channel.EndRemoveUser(ref tmpResult1, asyncResult);

                return new object[] {
                        result,
                        tmpResult1};
            })), this.RemoveUserCompleted, userState, new object[] {
                        token,
                        user});
        }

        /// <summary>
        /// Begin form of user removal, keeping the ref parameter.
        /// </summary>
        public System.IAsyncResult BeginRemoveUser(byte[] token, ref Minolin.CreditManagement.ClientSocket.User user, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginRemoveUser(token, ref user, callback, asyncState);
        }

        /// <summary>
        /// The user from the completed call comes back through the ref argument.
        /// </summary>
        public Result EndRemoveUser(ref Minolin.CreditManagement.ClientSocket.User user, System.IAsyncResult result)
        {
            return base.Channel.EndRemoveUser(ref user, result);
        }

        /// <summary>
        /// UserChangeStatusAsync hands this event to InvokeAsync; its result array holds only the
        /// Result.
        /// </summary>
        public event EventHandler<UserChangeStatusCompletedEventArgs> UserChangeStatusCompleted;

        /// <summary>
        /// Sets the status flag of the user chosen by userID; only a Result comes back, with no out
        /// values.
        /// </summary>
        public Result UserChangeStatus(byte[] token, int userID, bool status)
        {
            return base.Channel.UserChangeStatus(token, userID, status);
        }

        public void UserChangeStatusAsync(byte[] token, int userID, bool status, object userState = null)
        {
            // args index 1 is unboxed as int and index 2 as bool, so both must keep those exact
            // boxed types.
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) => base.Channel.BeginUserChangeStatus((byte[])args[0], (int)args[1], (bool)args[2], callback, state))), ((EndOperationDelegate)((asyncResult) =>
            {
                // There are no out values, so the array built next has a single element.
                var result = base.Channel.EndUserChangeStatus(asyncResult);

                return new object[] {
                        result};
            })), this.UserChangeStatusCompleted, userState, new object[] {
                        token,
                        userID,
                        status});
        }

        /// <summary>
        /// Begin form of the status change.
        /// </summary>
        public System.IAsyncResult BeginUserChangeStatus(byte[] token, int userID, bool status, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginUserChangeStatus(token, userID, status, callback, asyncState);
        }

        /// <summary>
        /// Only the Result of the completed call is returned.
        /// </summary>
        public Result EndUserChangeStatus(System.IAsyncResult result)
        {
            return base.Channel.EndUserChangeStatus(result);
        }

        /// <summary>
        /// UserChangePasswordAsync hands this event to InvokeAsync; its result array holds only the
        /// Result.
        /// </summary>
        public event EventHandler<UserChangePasswordCompletedEventArgs> UserChangePasswordCompleted;

        /// <summary>
        /// Both passwords are byte arrays and are forwarded as given.
        /// </summary>
        public Result UserChangePassword(byte[] token, byte[] oldPassword, byte[] newPassword)
        {
            return base.Channel.UserChangePassword(token, oldPassword, newPassword);
        }

        public void UserChangePasswordAsync(byte[] token, byte[] oldPassword, byte[] newPassword, object userState = null)
        {
            // args carries the token, the old password and the new password at indices 0, 1 and 2,
            // all cast back to byte[].
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) => base.Channel.BeginUserChangePassword((byte[])args[0], (byte[])args[1], (byte[])args[2], callback, state))), ((EndOperationDelegate)((asyncResult) =>
            {
                var result = base.Channel.EndUserChangePassword(asyncResult);

                return new object[] {
                        result};
            })), this.UserChangePasswordCompleted, userState, new object[] {
                        token,
                        oldPassword,
                        newPassword});
        }

        /// <summary>
        /// Begin form of the password change.
        /// </summary>
        public System.IAsyncResult BeginUserChangePassword(byte[] token, byte[] oldPassword, byte[] newPassword, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginUserChangePassword(token, oldPassword, newPassword, callback, asyncState);
        }

        /// <summary>
        /// Only the Result of the completed call is returned.
        /// </summary>
        public Result EndUserChangePassword(System.IAsyncResult result)
        {
            return base.Channel.EndUserChangePassword(result);
        }

        /// <summary>
        /// UserResetPasswordAsync hands this event to InvokeAsync; its result array holds only the
        /// Result.
        /// </summary>
        public event EventHandler<UserResetPasswordCompletedEventArgs> UserResetPasswordCompleted;

        /// <summary>
        /// Acts on the user chosen by userID and returns only a Result.
        /// </summary>
        public Result UserResetPassword(byte[] token, int userID)
        {
            return base.Channel.UserResetPassword(token, userID);
        }

        public void UserResetPasswordAsync(byte[] token, int userID, object userState = null)
        {
            // userID at index 1 is unboxed as int; the end delegate returns just the Result.
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) => base.Channel.BeginUserResetPassword((byte[])args[0], (int)args[1], callback, state))), ((EndOperationDelegate)((asyncResult) =>
            {
                var result = base.Channel.EndUserResetPassword(asyncResult);

                return new object[] {
                        result};
            })), this.UserResetPasswordCompleted, userState, new object[] {
                        token,
                        userID});
        }

        /// <summary>
        /// Begin form of the password reset.
        /// </summary>
        public System.IAsyncResult BeginUserResetPassword(byte[] token, int userID, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginUserResetPassword(token, userID, callback, asyncState);
        }

        /// <summary>
        /// Only the Result of the completed call is returned.
        /// </summary>
        public Result EndUserResetPassword(System.IAsyncResult result)
        {
            return base.Channel.EndUserResetPassword(result);
        }

        /// <summary>
        /// GetUserLastSettlementAsync hands this event to InvokeAsync; its result array holds the
        /// Result, the date and the remaining amount.
        /// </summary>
        public event EventHandler<GetUserLastSettlementCompletedEventArgs> GetUserLastSettlementCompleted;

        /// <summary>
        /// Two out values come back: dateTime is nullable, so readers must check HasValue before
        /// using it, and remainingAmount is a long.
        /// </summary>
        public Result GetUserLastSettlement(byte[] token, int userID, out System.Nullable<System.DateTime> dateTime, out long remainingAmount)
        {
            return base.Channel.GetUserLastSettlement(token, userID, out dateTime, out remainingAmount);
        }

        /// <summary>
        /// userID at index 1 is unboxed as int; the end delegate returns three elements.
        /// </summary>
        public void GetUserLastSettlementAsync(byte[] token, int userID, object userState = null)
        {
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) => base.Channel.BeginGetUserLastSettlement((byte[])args[0], (int)args[1], callback, state))), ((EndOperationDelegate)((asyncResult) =>
            {
                System.Nullable<System.DateTime> dateTime;

                long remainingAmount;

                // Both out locals are assigned here before boxing, and a null dateTime boxes to a
                // null reference in the array.
                var result = base.Channel.EndGetUserLastSettlement(out dateTime, out remainingAmount, asyncResult);

                // The order Result, dateTime, remainingAmount follows the out parameters of
                // EndGetUserLastSettlement.
                return new object[] {
                        result,
                        dateTime,
                        remainingAmount};
            })), this.GetUserLastSettlementCompleted, userState, new object[] {
                        token,
                        userID});
        }

        /// <summary>
        /// Begin form of the last-settlement query for one user.
        /// </summary>
        public System.IAsyncResult BeginGetUserLastSettlement(byte[] token, int userID, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetUserLastSettlement(token, userID, callback, asyncState);
        }

        /// <summary>
        /// Both out values are taken from the completed call identified by result.
        /// </summary>
        public Result EndGetUserLastSettlement(out System.Nullable<System.DateTime> dateTime, out long remainingAmount, System.IAsyncResult result)
        {
            return base.Channel.EndGetUserLastSettlement(out dateTime, out remainingAmount, result);
        }

        /// <summary>
        /// GetCashAmountAsync hands this event to InvokeAsync; its result array is the Result
        /// followed by the amount.
        /// </summary>
        public event EventHandler<GetCashAmountCompletedEventArgs> GetCashAmountCompleted;

        /// <summary>
        /// The query is keyed by userID and a DateTime, and the amount comes back as a long.
        /// </summary>
        public Result GetCashAmount(byte[] token, int userID, System.DateTime dateTime, out long amount)
        {
            return base.Channel.GetCashAmount(token, userID, dateTime, out amount);
        }

        public void GetCashAmountAsync(byte[] token, int userID, System.DateTime dateTime, object userState = null)
        {
            // Index 1 must be a boxed int and index 2 a boxed DateTime for the unboxing casts to
            // succeed. Both are typed parameters, so the array built below always satisfies this.
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) => base.Channel.BeginGetCashAmount((byte[])args[0], (int)args[1], (System.DateTime)args[2], callback, state))), ((EndOperationDelegate)((asyncResult) =>
            {
                long amount;

                // amount is assigned by the completed call and boxed second.
                var result = base.Channel.EndGetCashAmount(out amount, asyncResult);

                return new object[] {
                        result,
                        amount};
            })), this.GetCashAmountCompleted, userState, new object[] {
                        token,
                        userID,
                        dateTime});
        }

        /// <summary>
        /// Begin form of the cash amount query.
        /// </summary>
        public System.IAsyncResult BeginGetCashAmount(byte[] token, int userID, System.DateTime dateTime, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginGetCashAmount(token, userID, dateTime, callback, asyncState);
        }

        /// <summary>
        /// amount is taken from the completed call identified by result.
        /// </summary>
        public Result EndGetCashAmount(out long amount, System.IAsyncResult result)
        {
            return base.Channel.EndGetCashAmount(out amount, result);
        }

        /// <summary>
        /// SetSettlementAsync hands this event to InvokeAsync; its result array holds only the
        /// Result.
        /// </summary>
        public event EventHandler<SetSettlementCompletedEventArgs> SetSettlementCompleted;

        /// <summary>
        /// Sends userID, amount and dateTime together; only a Result comes back.
        /// </summary>
        public Result SetSettlement(byte[] token, int userID, long amount, System.DateTime dateTime)
        {
            return base.Channel.SetSettlement(token, userID, amount, dateTime);
        }

        public void SetSettlementAsync(byte[] token, int userID, long amount, System.DateTime dateTime, object userState = null)
        {
            // The indices are 0 token, 1 userID, 2 amount and 3 dateTime. amount is a long
            // parameter, so it is boxed as long and the (long) unbox succeeds. A boxed int at
            // index 2 would throw even though int converts to long implicitly.
            this.InvokeAsync(((BeginOperationDelegate)((args, callback, state) => base.Channel.BeginSetSettlement((byte[])args[0], (int)args[1], (long)args[2], (System.DateTime)args[3], callback, state))), ((EndOperationDelegate)((asyncResult) =>
            {
                var result = base.Channel.EndSetSettlement(asyncResult);

                return new object[] {
                        result};
            })), this.SetSettlementCompleted, userState, new object[] {
                        token,
                        userID,
                        amount,
                        dateTime});
        }

        /// <summary>
        /// Begin form of setting a settlement.
        /// </summary>
        public System.IAsyncResult BeginSetSettlement(byte[] token, int userID, long amount, System.DateTime dateTime, System.AsyncCallback callback, object asyncState)
        {
            return base.Channel.BeginSetSettlement(token, userID, amount, dateTime, callback, asyncState);
        }

        /// <summary>
        /// Only the Result of the completed call is returned.
        /// </summary>
        public Result EndSetSettlement(System.IAsyncResult result)
        {
            return base.Channel.EndSetSettlement(result);
        }

        /// <summary>
        /// Completion event for the settlement revocation operation, declared with the same
        /// XxxCompleted pattern as the other events.
        /// </summary>
        public event EventHandler<RevokeSettlementCompletedEventArgs> RevokeSettlementCompleted;
    }
}
