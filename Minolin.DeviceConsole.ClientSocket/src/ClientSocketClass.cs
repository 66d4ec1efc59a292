#pragma warning disable 1591

namespace Minolin.DeviceConsole.ClientSocket {
    public partial class ClientSocketClass : Solmevel.ServiceModel.WcfClientBase<IClientSocket, System.ServiceModel.BasicHttpBinding>, IClientSocket {
        /// <summary>
        /// The second base argument is fixed as true for every instance, so callers can choose only
        /// the address and the binding options.
        /// </summary>
        public ClientSocketClass(string address, Solmevel.ServiceModel.BindingOptionsClass options) : 
            base(address, true, options) {
        }
        /// <summary>
        /// LoginAsync is the only method here that hands this event to InvokeAsync. With no
        /// subscriber, nothing receives the token or operator from an asynchronous login.
        /// </summary>
        public event System.EventHandler<LoginCompletedEventArgs> LoginCompleted;
        /// <summary>
        /// The newToken returned here is the byte[] token that every other call in this class takes
        /// as its first argument.
        /// </summary>
        public Result Login(string username, string password, string Culture, out byte[] newToken, out Operator opr) {
            // This blocks until the channel answers. Both out values come straight from the
            // channel, and nothing in this class keeps the token, so the caller has to hold on to
            // it.
            return base.Channel.Login(username, password, Culture, out newToken, out opr);
        }
        /// <summary>
        /// There is no overload without userState here, unlike LogoutAsync. The method returns at
        /// once, so the token reaches the caller only through the LoginCompleted handler.
        /// </summary>
        public void LoginAsync(string username, string password, string Culture, object userState) {
            // The lambda casts a[0..2] by position, so the final object array must list username,
            // password and Culture in that same order. The completion delegate returns the result
            // first, then the token, then the operator. That array is what the LoginCompleted
            // handler receives.
            base.InvokeAsync<LoginCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginLogin(
                        (string)(a[0]), 
                        (string)(a[1]),
                        (string)(a[2])
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    // These out locals need no initial value because EndLogin must assign them
                    // before it returns.
                    byte[] a;
                    Operator b;
                    // n is the IAsyncResult of the BeginLogin started in the lambda above. Passing
                    // any other handle would end the wrong call.
                    Result c = base.Channel.EndLogin(
                        out  a, 
                        out b, 
                        n);
                    return new object[] {
                    ((object)(c)), 
                    ((object)(a)), 
                    ((object)(b))};
                }, LoginCompleted, userState, new object[] {
                    username, 
                    password,
                    Culture});
        }
        /// <summary>
        /// This passes straight through to the channel. Unlike LoginAsync, the caller supplies the
        /// callback and must call EndLogin itself.
        /// </summary>
        public System.IAsyncResult BeginLogin(string username, string password, string Culture, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogin(username, password, Culture, callback, asyncState);
        }
        /// <summary>
        /// Call this once with the IAsyncResult that BeginLogin returned or that its callback
        /// received. The token and operator are available only after it returns.
        /// </summary>
        public Result EndLogin(
            out  byte[] newToken, 
            out  Operator opr, 
 
            System.IAsyncResult result) {
            return base.Channel.EndLogin(out newToken, out opr, result);
        }
        /// <summary>
        /// Handlers of this event receive a one-element array that holds only the Result.
        /// </summary>
        public event System.EventHandler<LogoutCompletedEventArgs> LogoutCompleted;
        /// <summary>
        /// Only the token is sent, and the Result is the only output. This class holds no copy of
        /// the token, so the caller must discard its own.
        /// </summary>
        public Result Logout(byte[] token) {
            return base.Channel.Logout(token);
        }
        /// <summary>
        /// The token is the only input, so it sits alone at a[0].
        /// </summary>
        public void LogoutAsync(byte[] token, object userState) {
            // The final array is what the begin lambda receives as a. The end delegate's array,
            // together with the event and userState, goes to InvokeAsync for delivery.
            base.InvokeAsync<LogoutCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginLogout(
                        (byte[])(a[0])
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    // Logout has no outputs other than the Result, so EndLogout takes only the
                    // async handle.
                    Result a = base.Channel.EndLogout(n);
                    // Handlers read the Result at index 0, the only entry.
                    return new object[] {
                    ((object)(a))};
                }, LogoutCompleted, userState, new object[] {
                    token});
        }

        /// <summary>
        /// This overload passes a null userState. Handlers of several overlapping logouts therefore
        /// cannot tell the calls apart by state.
        /// </summary>
        public void LogoutAsync(byte[] token) {
            LogoutAsync(token, null);
        }
        /// <summary>
        /// This is the raw form: the callback and asyncState go straight to the channel, and
        /// LogoutCompleted is never involved. Finish it with EndLogout.
        /// </summary>
        public System.IAsyncResult BeginLogout(byte[] token, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogout(token, callback, asyncState);
        }
        /// <summary>
        /// Pass the handle from BeginLogout. The Result is available only once that call has
        /// completed.
        /// </summary>
        public Result EndLogout(System.IAsyncResult result) {
            return base.Channel.EndLogout(result);
        }
        /// <summary>
        /// Handlers get the Result at index 0 and the List of Group at index 1.
        /// </summary>
        public event System.EventHandler<GetGroupCompletedEventArgs> GetGroupCompleted;
        /// <summary>
        /// The nullable filters can be passed as null. getSubTrees travels as a plain bool.
        /// </summary>
        public Result GetGroups(byte[] token, int? groupID, string name, int? parentID, bool getSubTrees, out System.Collections.Generic.List<Group> groups) {
            return base.Channel.GetGroups(token, groupID, name, parentID, getSubTrees, out groups);
        }
        /// <summary>
        /// The event is GetGroupCompleted even though the blocking call is GetGroups. Handlers must
        /// subscribe to that name.
        /// </summary>
        public void GetGroupAsync(byte[] token, int? groupID, string name, int? parentID, bool getSubTrees, object userState) {
            // The five inputs sit at a[0] to a[4] in the order of the final array. A null groupID
            // boxes to null and unboxes back to a null int?, while groupID 5 boxes as int 5 and
            // comes back as 5. getSubTrees at a[4] is unboxed as bool.
            base.InvokeAsync<GetGroupCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginGetGroups(
                        (byte[])(a[0]), 
                        (System.Nullable<int>)(a[1]), 
                        (string)(a[2]), 
                        (System.Nullable<int>)(a[3]), 
                        (bool)(a[4])
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    System.Collections.Generic.List<Group
                    > a;
                    // The list out parameter comes before the async handle, in the same order as
                    // the public EndGetGroups below.
                    Result b = base.Channel.EndGetGroups(
                        out  a,
                        n);
                    // The local names are swapped against the indices: b, the Result, goes to
                    // index 0 and a, the list, to index 1.
                    return new object[] {
                    ((object)(b)), 
                    ((object)(a))};
                }, GetGroupCompleted, userState, new object[] {
                    token, 
                    groupID, 
                    name, 
                    parentID, 
                    getSubTrees});
        }

        /// <summary>
        /// This convenience overload sends a null userState to the full GetGroupAsync.
        /// </summary>
        public void GetGroupAsync(byte[] token, int? groupID, string name, int? parentID, bool getSubTrees) {
            GetGroupAsync(token, groupID, name, parentID, getSubTrees, null);
        }
        /// <summary>
        /// This raw Begin form completes through EndGetGroups, not through GetGroupCompleted. All
        /// five filter values are forwarded as given.
        /// </summary>
        public System.IAsyncResult BeginGetGroups(byte[] token, int? groupID, string name, int? parentID, bool getSubTrees, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetGroups(token, groupID, name, parentID, getSubTrees, callback, asyncState);
        }
        /// <summary>
        /// The groups list is assigned only when this End call runs for the handle that
        /// BeginGetGroups returned.
        /// </summary>
        public Result EndGetGroups(out System.Collections.Generic.List<Group
                > groups, 
 
            System.IAsyncResult result) {
            return base.Channel.EndGetGroups(out groups, result);
        }
        /// <summary>
        /// Handlers get the Result at index 0 and, at index 1, the group the service sent back.
        /// </summary>
        public event System.EventHandler<AddGroupCompletedEventArgs> AddGroupCompleted;
        /// <summary>
        /// group is passed by ref, so the object the server returns replaces the caller's reference
        /// after the call.
        /// </summary>
        public Result AddGroup(byte[] token, ref Group group) {
            return base.Channel.AddGroup(token, ref group);
        }
        /// <summary>
        /// group is taken by value, not by ref as in AddGroup, because this form returns before the
        /// service answers. Read the returned group from the handler's data.
        /// </summary>
        public void AddGroupAsync(byte[] token, Group group, object userState) {
            base.InvokeAsync<AddGroupCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { 
                    // A ref argument cannot be an array element or a cast expression, so the value
                    // is copied into a local first. The ref result of Begin is not used. The group
                    // the server sends back arrives through EndAddGroup.
                    Group g = ((Group)(a[1]));
                    return base.Channel.BeginAddGroup(
                            (byte[])(a[0]),
                            ref g
                            , b, c); },
                delegate(System.IAsyncResult n) {
                    // The variable starts as null because a ref argument must be definitely
                    // assigned. EndAddGroup then replaces it with the returned group, and that
                    // group goes to the handler at index 1. The group the caller passed to
                    // AddGroupAsync is not updated.
                    Group a = null;
                    Result b = base.Channel.EndAddGroup(
                        ref a,
                        n);
                    return new object[] {
                    ((object)(b)), 
                    ((object)(a))};
                }, AddGroupCompleted, userState, new object[] {
                    token, 
                    group});
        }
        /// <summary>
        /// The ref parameter matches the channel signature. The group the service returns is
        /// delivered later through EndAddGroup.
        /// </summary>
        public System.IAsyncResult BeginAddGroup(byte[] token, ref Group group, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddGroup(token, ref group, callback, asyncState);
        }
        /// <summary>
        /// Whatever variable is passed here is given to the channel by ref and ends up holding the
        /// group the channel assigns.
        /// </summary>
        public Result EndAddGroup(ref  Group group, 
 
            System.IAsyncResult result) {
            return base.Channel.EndAddGroup(ref group, result);
        }
        /// <summary>
        /// Handlers get a one-element array with only the Result, so any changed group must be read
        /// again with GetGroups.
        /// </summary>
        public event System.EventHandler<EditGroupCompletedEventArgs> EditGroupCompleted;
        /// <summary>
        /// Both the original and the new group are sent, so the caller must keep an unmodified copy
        /// of the group it read.
        /// </summary>
        public Result EditGroup(byte[] token, Group originalGroup, Group newGroup) {
            return base.Channel.EditGroup(token, originalGroup, newGroup);
        }
        /// <summary>
        /// Both groups are cast to Group, so swapping a[1] and a[2] would still compile and run. It
        /// would silently send the new group as the original, so the final array must keep token,
        /// original, new.
        /// </summary>
        public void EditGroupAsync(byte[] token, Group originalGroup, Group newGroup, object userState) {
            base.InvokeAsync<EditGroupCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginEditGroup(
                        (byte[])(a[0]), 
                        ((Group)(a[1])), 
                        ((Group)(a[2]))
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    // EndEditGroup has no out values, so only the Result is passed on.
                    Result a = base.Channel.EndEditGroup(n);
                    return new object[] {
                    ((object)(a))};
                }, EditGroupCompleted, userState, new object[] {
                    token, 
                    originalGroup, 
                    newGroup});
        }
        /// <summary>
        /// This forwards the original and new groups unchanged. Complete it with EndEditGroup.
        /// </summary>
        public System.IAsyncResult BeginEditGroup(byte[] token, Group originalGroup, Group newGroup, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditGroup(token, originalGroup, newGroup, callback, asyncState);
        }
        /// <summary>
        /// Pass the handle from BeginEditGroup. It returns only the Result.
        /// </summary>
        public Result EndEditGroup(System.IAsyncResult result) {
            return base.Channel.EndEditGroup(result);
        }
        /// <summary>
        /// Handlers get only the Result at index 0.
        /// </summary>
        public event System.EventHandler<RemoveGroupCompletedEventArgs> RemoveGroupCompleted;
        /// <summary>
        /// A whole Group object is sent rather than an id, so the caller needs the object,
        /// typically one read through GetGroups.
        /// </summary>
        public Result RemoveGroup(byte[] token, Group group) {
            return base.Channel.RemoveGroup(token, group);
        }
        /// <summary>
        /// The token goes at a[0] and the group at a[1]. The group is unboxed with a Group cast, so
        /// any other type in that slot fails inside the lambda.
        /// </summary>
        public void RemoveGroupAsync(byte[] token, Group group, object userState) {
            base.InvokeAsync<RemoveGroupCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginRemoveGroup(
                        (byte[])(a[0]), 
                        ((Group)(a[1]))
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    // There are no outputs beyond the Result.
                    Result a = base.Channel.EndRemoveGroup(n);
                    return new object[] {
                    ((object)(a))};
                }, RemoveGroupCompleted, userState, new object[] {
                    token, 
                    group});
        }
        /// <summary>
        /// This is the raw Begin form for removal. RemoveGroupCompleted is not involved.
        /// </summary>
        public System.IAsyncResult BeginRemoveGroup(byte[] token, Group group, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveGroup(token, group, callback, asyncState);
        }
        /// <summary>
        /// Pass the handle from BeginRemoveGroup.
        /// </summary>
        public Result EndRemoveGroup(System.IAsyncResult result) {
            return base.Channel.EndRemoveGroup(result);
        }
        /// <summary>
        /// Handlers get the Result at index 0 and the List of AccessTemplate at index 1.
        /// </summary>
        public event System.EventHandler<GetAccessTemplateCompletedEventArgs> GetAccessTemplateCompleted;
        /// <summary>
        /// id may be null. name and getDetail are forwarded as given, and the list comes only from
        /// the channel's out value.
        /// </summary>
        public Result GetAccessTemplate(byte[] token, int? id, string name, bool getDetail, out System.Collections.Generic.List<AccessTemplate> accessTemplates) {
            return base.Channel.GetAccessTemplate(token, id, name, getDetail, out accessTemplates);
        }
        /// <summary>
        /// The four inputs are unboxed from a[0] to a[3]. A null id unboxes to a null int?, and
        /// getDetail at a[3] must stay a bool for the cast to succeed.
        /// </summary>
        public void GetAccessTemplateAsync(byte[] token, int? id, string name, bool getDetail, object userState) {
            base.InvokeAsync<GetAccessTemplateCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginGetAccessTemplate(
                        (byte[])(a[0]), 
                        (System.Nullable<int>)(a[1]), 
                        (string)(a[2]), 
                        (bool)(a[3])
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    System.Collections.Generic.List<AccessTemplate
                    > a;
                    // The template list out comes before the async handle, and the list is then
                    // placed at index 1.
                    Result b = base.Channel.EndGetAccessTemplate(
                        out  a,
                        n);
                    return new object[] {
                    ((object)(b)), 
                    ((object)(a))};
                }, GetAccessTemplateCompleted, userState, new object[] {
                    token, 
                    id, 
                    name, 
                    getDetail});
        }

        /// <summary>
        /// This overload supplies a null userState to the full GetAccessTemplateAsync.
        /// </summary>
        public void GetAccessTemplateAsync(byte[] token, int? id, string name, bool getDetail) {
            GetAccessTemplateAsync(token, id, name, getDetail, null);
        }
        /// <summary>
        /// This is the raw Begin form. It completes through EndGetAccessTemplate rather than the
        /// event.
        /// </summary>
        public System.IAsyncResult BeginGetAccessTemplate(byte[] token, int? id, string name, bool getDetail, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetAccessTemplate(token, id, name, getDetail, callback, asyncState);
        }
        /// <summary>
        /// The accessTemplates list is assigned only by this End call.
        /// </summary>
        public Result EndGetAccessTemplate(out System.Collections.Generic.List<AccessTemplate
                > accessTemplates, 
 
            System.IAsyncResult result) {
            return base.Channel.EndGetAccessTemplate(out accessTemplates, result);
        }
        /// <summary>
        /// Handlers get the Result at index 0 and the access template the service returned at index
        /// 1.
        /// </summary>
        public event System.EventHandler<AddAccessTemplateCompletedEventArgs> AddAccessTemplateCompleted;
        /// <summary>
        /// Like AddGroup, the template passed by ref is replaced by the one the channel writes
        /// back.
        /// </summary>
        public Result AddAccessTemplate(byte[] token, ref AccessTemplate accessTemplate) {
            return base.Channel.AddAccessTemplate(token, ref accessTemplate);
        }
        /// <summary>
        /// The template is taken by value. The caller's object is left as it was, and the server's
        /// version must be read from the handler's index 1.
        /// </summary>
        public void AddAccessTemplateAsync(byte[] token, AccessTemplate accessTemplate, object userState) {
            base.InvokeAsync<AddAccessTemplateCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => {
                    // AccessTemplate uses the same ref workaround as AddGroupAsync. The server's
                    // version arrives through the completed event, not in the caller's object.
                    AccessTemplate ac = ((AccessTemplate)(a[1]));
                    return base.Channel.BeginAddAccessTemplate(
                            (byte[])(a[0]),
                            ref ac
                            , b, c); },
                delegate(System.IAsyncResult n) {
                    // This starts as null only to satisfy the ref rule. EndAddAccessTemplate fills
                    // it in.
                    AccessTemplate a = null;
                    Result b = base.Channel.EndAddAccessTemplate(
                        ref a,
                        n);
                    return new object[] {
                    ((object)(b)), 
                    ((object)(a))};
                }, AddAccessTemplateCompleted, userState, new object[] {
                    token, 
                    accessTemplate});
        }

        /// <summary>
        /// This overload passes a null userState, so handlers see null as the state.
        /// </summary>
        public void AddAccessTemplateAsync(byte[] token, AccessTemplate accessTemplate) {
            AddAccessTemplateAsync(token, accessTemplate, null);
        }
        /// <summary>
        /// The ref parameter is kept to match the channel. The stored template comes back through
        /// EndAddAccessTemplate.
        /// </summary>
        public System.IAsyncResult BeginAddAccessTemplate(byte[] token, ref AccessTemplate accessTemplate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddAccessTemplate(token, ref accessTemplate, callback, asyncState);
        }
        /// <summary>
        /// The variable passed here receives the template that the channel assigns when the call
        /// completes.
        /// </summary>
        public Result EndAddAccessTemplate(ref  AccessTemplate accessTemplate, 
 
            System.IAsyncResult result) {
            return base.Channel.EndAddAccessTemplate(ref accessTemplate, result);
        }
        /// <summary>
        /// Handlers get only the Result.
        /// </summary>
        public event System.EventHandler<EditAccessTemplateCompletedEventArgs> EditAccessTemplateCompleted;
        /// <summary>
        /// Like EditGroup, both the unmodified template and the changed one are sent together.
        /// </summary>
        public Result EditAccessTemplate(byte[] token, AccessTemplate originalAccessTemplate, AccessTemplate newAccessTemplate) {
            return base.Channel.EditAccessTemplate(token, originalAccessTemplate, newAccessTemplate);
        }
        /// <summary>
        /// Both templates are cast to AccessTemplate, so their order in the final array alone
        /// decides which is sent as the original. It must stay token, original, new.
        /// </summary>
        public void EditAccessTemplateAsync(byte[] token, AccessTemplate originalAccessTemplate, AccessTemplate newAccessTemplate, object userState) {
            base.InvokeAsync<EditAccessTemplateCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginEditAccessTemplate(
                        (byte[])(a[0]), 
                        ((AccessTemplate)(a[1])), 
                        ((AccessTemplate)(a[2]))
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    // Only the Result comes back from EndEditAccessTemplate.
                    Result a = base.Channel.EndEditAccessTemplate(n);
                    return new object[] {
                    ((object)(a))};
                }, EditAccessTemplateCompleted, userState, new object[] {
                    token, 
                    originalAccessTemplate, 
                    newAccessTemplate});
        }
        /// <summary>
        /// This forwards both templates unchanged. Finish it with EndEditAccessTemplate.
        /// </summary>
        public System.IAsyncResult BeginEditAccessTemplate(byte[] token, AccessTemplate originalAccessTemplate, AccessTemplate newAccessTemplate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditAccessTemplate(token, originalAccessTemplate, newAccessTemplate, callback, asyncState);
        }
        /// <summary>
        /// Pass the handle from BeginEditAccessTemplate.
        /// </summary>
        public Result EndEditAccessTemplate(System.IAsyncResult result) {
            return base.Channel.EndEditAccessTemplate(result);
        }
        /// <summary>
        /// Handlers get only the Result at index 0.
        /// </summary>
        public event System.EventHandler<RemoveAccessTemplateCompletedEventArgs> RemoveAccessTemplateCompleted;
        /// <summary>
        /// The whole AccessTemplate object is sent, not an id.
        /// </summary>
        public Result RemoveAccessTemplate(byte[] token, AccessTemplate accessTemplate) {
            return base.Channel.RemoveAccessTemplate(token, accessTemplate);
        }
        /// <summary>
        /// The token goes at a[0] and the template at a[1], matching the final array.
        /// </summary>
        public void RemoveAccessTemplateAsync(byte[] token, AccessTemplate accessTemplate, object userState) {
            base.InvokeAsync<RemoveAccessTemplateCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginRemoveAccessTemplate(
                        (byte[])(a[0]), 
                        ((AccessTemplate)(a[1]))
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    // EndRemoveAccessTemplate returns only the Result.
                    Result a = base.Channel.EndRemoveAccessTemplate(n);
                    return new object[] {
                    ((object)(a))};
                }, RemoveAccessTemplateCompleted, userState, new object[] {
                    token, 
                    accessTemplate});
        }
        /// <summary>
        /// This is the raw Begin form. The RemoveAccessTemplateCompleted event is not used.
        /// </summary>
        public System.IAsyncResult BeginRemoveAccessTemplate(byte[] token, AccessTemplate accessTemplate, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveAccessTemplate(token, accessTemplate, callback, asyncState);
        }
        /// <summary>
        /// Pass the handle from BeginRemoveAccessTemplate.
        /// </summary>
        public Result EndRemoveAccessTemplate(System.IAsyncResult result) {
            return base.Channel.EndRemoveAccessTemplate(result);
        }
        /// <summary>
        /// Handlers get four entries: the Result, then the device list, then the total count, then
        /// the last-page flag.
        /// </summary>
        public event System.EventHandler<GetDevicesCompletedEventArgs> GetDevicesCompleted;
        /// <summary>
        /// page is a plain int and must always be supplied. totalDevices and isLastPage let the
        /// caller page through results without a separate count call.
        /// </summary>
        public Result GetDevices(byte[] token, int? deviceID, string name, int? deviceTypeID, int? groupID, int page, out int totalDevices, out bool isLastPage, out System.Collections.Generic.List<Device> devices) {
            return base.Channel.GetDevices(token, deviceID, name, deviceTypeID, groupID, page, out totalDevices, out isLastPage, out devices);
        }
        /// <summary>
        /// The six inputs are unboxed from a[0] to a[5]. deviceID, deviceTypeID and groupID at
        /// a[1], a[3] and a[4] may be null, but page at a[5] is unboxed as a plain int, so the
        /// boxed value there must be an int.
        /// </summary>
        public void GetDevicesAsync(byte[] token, int? deviceID, string name, int? deviceTypeID, int? groupID, int page, object userState) {
            base.InvokeAsync<GetDevicesCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginGetDevices(
                        (byte[])(a[0]), 
                        (System.Nullable<int>)(a[1]), 
                        (string)(a[2]), 
                        (System.Nullable<int>)(a[3]), 
                        (System.Nullable<int>)(a[4]), 
                        (int)(a[5])
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    // Here a is the total, b the list and c the last-page flag. The out order of
                    // EndGetDevices (total, flag, list) differs from the order of the returned
                    // array.
                    int a;
                    System.Collections.Generic.List<Device
                    > b;
                    bool c;
                    Result p = base.Channel.EndGetDevices(
                        out  a,
                        out c,
                        out b,
                        n);
                    // The handler receives the result, then the devices, then the total, then the
                    // last-page flag. Reordering this array changes what each index means to
                    // GetDevicesCompleted handlers.
                    return new object[] {
                    ((object)(p)), 
                    ((object)(b)), 
                    ((object)(a)), 
                    ((object)(c))};
                }, GetDevicesCompleted, userState, new object[] {
                    token, 
                    deviceID, 
                    name, 
                    deviceTypeID, 
                    groupID, 
                    page});
        }
        /// <summary>
        /// The parameter is named typeID here but deviceTypeID in the other overloads. It is passed
        /// in the same position.
        /// </summary>
        public System.IAsyncResult BeginGetDevices(byte[] token, int? deviceID, string name, int? typeID, int? groupID, int page, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDevices(token, deviceID, name, typeID, groupID, page, callback, asyncState);
        }
        /// <summary>
        /// The raw End form keeps the channel's out order (total, last-page flag, list). Code that
        /// switches between this and the event form must remap the indices.
        /// </summary>
        public Result EndGetDevices(out int totalDevices, out bool isLastPage, out System.Collections.Generic.List<Device
                > devices, 
 
            System.IAsyncResult result) {
            return base.Channel.EndGetDevices(out totalDevices, out isLastPage, out devices, result);
        }
        /// <summary>
        /// Handlers get the Result at index 0 and the DeviceInfo at index 1.
        /// </summary>
        public event System.EventHandler<GetDeviceInfoCompletedEventArgs> GetDeviceInfoCompleted;
        /// <summary>
        /// isConnect is forwarded unchanged. Its effect is decided by the service.
        /// </summary>
        public Result GetDeviceInfo(byte[] token, int deviceID, bool isConnect, out DeviceInfo deviceInfo) {
            return base.Channel.GetDeviceInfo(token, deviceID, isConnect, out deviceInfo);
        }
        /// <summary>
        /// deviceID and isConnect are value types here. They are boxed into the final array and
        /// unboxed as int and bool at a[1] and a[2].
        /// </summary>
        public void GetDeviceInfoAsync(byte[] token, int deviceID, bool isConnect, object userState) {
            base.InvokeAsync<GetDeviceInfoCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginGetDeviceInfo(
                        (byte[])(a[0]), 
                        (int)(a[1]), 
                        (bool)(a[2])
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    DeviceInfo a;
                    // The single DeviceInfo out comes before the async handle.
                    Result b = base.Channel.EndGetDeviceInfo(
                        out  a,
                        n);
                    return new object[] {
                    ((object)(b)), 
                    ((object)(a))};
                }, GetDeviceInfoCompleted, userState, new object[] {
                    token, 
                    deviceID, 
                    isConnect});
        }
        /// <summary>
        /// This is the raw Begin form. Complete it with EndGetDeviceInfo to get the DeviceInfo.
        /// </summary>
        public System.IAsyncResult BeginGetDeviceInfo(byte[] token, int deviceID, bool isConnect, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDeviceInfo(token, deviceID, isConnect, callback, asyncState);
        }
        /// <summary>
        /// deviceInfo is assigned only when this End call completes.
        /// </summary>
        public Result EndGetDeviceInfo(out DeviceInfo deviceInfo, System.IAsyncResult result) {
            return base.Channel.EndGetDeviceInfo(out deviceInfo, result);
        }
        /// <summary>
        /// Handlers get the Result at index 0 and the device the service returned at index 1.
        /// </summary>
        public event System.EventHandler<AddDeviceCompletedEventArgs> AddDeviceCompleted;
        /// <summary>
        /// Like AddGroup, the server's copy of the device replaces the caller's reference.
        /// </summary>
        public Result AddDevice(byte[] token, ref Device device) {
            return base.Channel.AddDevice(token, ref device);
        }
        /// <summary>
        /// The device is taken by value. The caller's object is not replaced, so read the stored
        /// device from the handler's data.
        /// </summary>
        public void AddDeviceAsync(byte[] token, Device device, object userState) {
            base.InvokeAsync<AddDeviceCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => {
                    // The device is copied into a local so it can be passed by ref to Begin.
                    Device d = ((Device)(a[1]));
                    return base.Channel.BeginAddDevice(
                            (byte[])(a[0]),
                            ref d
                            , b, c); },
                delegate(System.IAsyncResult n) {
                    // This starts as null to satisfy the ref rule. The returned device reaches the
                    // handler at index 1.
                    Device a = null;
                    Result b = base.Channel.EndAddDevice(
                        ref a,
                        n);
                    return new object[] {
                    ((object)(b)), 
                    ((object)(a))};
                }, AddDeviceCompleted, userState, new object[] {
                    token, 
                    device});
        }
        /// <summary>
        /// The ref parameter matches the channel signature. The device the server stores is
        /// delivered through EndAddDevice.
        /// </summary>
        public System.IAsyncResult BeginAddDevice(byte[] token, ref Device device, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddDevice(token, ref device, callback, asyncState);
        }
        /// <summary>
        /// The variable passed here ends up holding the device the channel assigns.
        /// </summary>
        public Result EndAddDevice(ref  Device device, 
 
            System.IAsyncResult result) {
            return base.Channel.EndAddDevice(ref device, result);
        }
        /// <summary>
        /// Handlers get only the Result at index 0.
        /// </summary>
        public event System.EventHandler<EditDeviceCompletedEventArgs> EditDeviceCompleted;
        /// <summary>
        /// The original and the new device are both sent. Keep the original as read from the
        /// service.
        /// </summary>
        public Result EditDevice(byte[] token, Device originalDevice, Device newDevice) {
            return base.Channel.EditDevice(token, originalDevice, newDevice);
        }
        /// <summary>
        /// originalDevice and newDevice are both cast to Device, so only their order in the final
        /// array decides which is which.
        /// </summary>
        public void EditDeviceAsync(byte[] token, Device originalDevice, Device newDevice, object userState) {
            base.InvokeAsync<EditDeviceCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginEditDevice(
                        (byte[])(a[0]), 
                        ((Device)(a[1])), 
                        ((Device)(a[2]))
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    // EndEditDevice returns nothing but the Result.
                    Result a = base.Channel.EndEditDevice(n);
                    return new object[] {
                    ((object)(a))};
                }, EditDeviceCompleted, userState, new object[] {
                    token, 
                    originalDevice, 
                    newDevice});
        }
        /// <summary>
        /// This forwards both devices unchanged. Complete it with EndEditDevice.
        /// </summary>
        public System.IAsyncResult BeginEditDevice(byte[] token, Device originalDevice, Device newDevice, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginEditDevice(token, originalDevice, newDevice, callback, asyncState);
        }
        /// <summary>
        /// Pass the handle from BeginEditDevice.
        /// </summary>
        public Result EndEditDevice(System.IAsyncResult result) {
            return base.Channel.EndEditDevice(result);
        }
        /// <summary>
        /// Handlers get only the Result.
        /// </summary>
        public event System.EventHandler<RemoveDeviceCompletedEventArgs> RemoveDeviceCompleted;
        /// <summary>
        /// The full Device object is sent rather than just its id.
        /// </summary>
        public Result RemoveDevice(byte[] token, Device device) {
            return base.Channel.RemoveDevice(token, device);
        }
        /// <summary>
        /// The token goes at a[0] and the device at a[1].
        /// </summary>
        public void RemoveDeviceAsync(byte[] token, Device device, object userState) {
            base.InvokeAsync<RemoveDeviceCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginRemoveDevice(
                        (byte[])(a[0]), 
                        ((Device)(a[1]))
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    // There are no outputs beyond the Result.
                    Result a = base.Channel.EndRemoveDevice(n);
                    return new object[] {
                    ((object)(a))};
                }, RemoveDeviceCompleted, userState, new object[] {
                    token, 
                    device});
        }
        /// <summary>
        /// This is the raw Begin form. RemoveDeviceCompleted is not used.
        /// </summary>
        public System.IAsyncResult BeginRemoveDevice(byte[] token, Device device, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveDevice(token, device, callback, asyncState);
        }
        /// <summary>
        /// Pass the handle from BeginRemoveDevice.
        /// </summary>
        public Result EndRemoveDevice(System.IAsyncResult result) {
            return base.Channel.EndRemoveDevice(result);
        }
        /// <summary>
        /// Handlers get the Result at index 0 and the List of DeviceType at index 1.
        /// </summary>
        public event System.EventHandler<GetDeviceTypeCompletedEventArgs> GetDeviceTypeCompleted;
        public Result GetDeviceTypes(byte[] token, int? id, out System.Collections.Generic.List<DeviceType
                > devices) {
            return base.Channel.GetDeviceTypes(token, id, out devices);
        }
        /// <summary>
        /// The event is GetDeviceTypeCompleted while the blocking call is GetDeviceTypes. A null id
        /// is forwarded as null.
        /// </summary>
        public void GetDeviceTypeAsync(byte[] token, int? id, object userState) {
            // a[1] is unboxed as Nullable<int>, so a boxed null and a boxed int both succeed. An
            // id of 3 arrives as 3, and a null id stays null.
            base.InvokeAsync<GetDeviceTypeCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginGetDeviceTypes(
                        (byte[])(a[0]), 
                        (System.Nullable<int>)(a[1])
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    System.Collections.Generic.List<DeviceType
                    > a;
                    // The out list comes before the handle and is placed at index 1 for handlers.
                    Result b = base.Channel.EndGetDeviceTypes(
                        out  a,
                        n);
                    return new object[] {
                    ((object)(b)), 
                    ((object)(a))};
                }, GetDeviceTypeCompleted, userState, new object[] {
                    token, 
                    id});
        }
        /// <summary>
        /// This is the raw Begin form for device types. The id is forwarded as given.
        /// </summary>
        public System.IAsyncResult BeginGetDeviceTypes(byte[] token, int? id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDeviceTypes(token, id, callback, asyncState);
        }
        /// <summary>
        /// The devices out list is filled only when this End call completes.
        /// </summary>
        public Result EndGetDeviceTypes(out System.Collections.Generic.List<DeviceType
                > devices, 
 
            System.IAsyncResult result) {
            return base.Channel.EndGetDeviceTypes(out devices, result);
        }
        /// <summary>
        /// Handlers get the Result at index 0 and the List of PlugInParameter at index 1.
        /// </summary>
        public event System.EventHandler<GetDeviceTypeParametersCompletedEventArgs> GetDeviceTypeParametersCompleted;
        /// <summary>
        /// deviceTypeID is a plain int, so it cannot be left out, unlike the nullable id of
        /// GetDeviceTypes.
        /// </summary>
        public Result GetDeviceTypeParameters(byte[] token, int deviceTypeID, out System.Collections.Generic.List<PlugInParameter
                > parameters) {
            return base.Channel.GetDeviceTypeParameters(token, deviceTypeID, out parameters);
        }
        /// <summary>
        /// deviceTypeID is boxed at a[1] and unboxed as int inside the begin lambda.
        /// </summary>
        public void GetDeviceTypeParametersAsync(byte[] token, int deviceTypeID, object userState) {
            base.InvokeAsync<GetDeviceTypeParametersCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginGetDeviceTypeParameters(
                        (byte[])(a[0]), 
                        (int)(a[1])
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    System.Collections.Generic.List<PlugInParameter
                    > a;
                    // The parameter list out comes before the async handle.
                    Result b = base.Channel.EndGetDeviceTypeParameters(
                        out  a,
                        n);
                    return new object[] {
                    ((object)(b)), 
                    ((object)(a))};
                }, GetDeviceTypeParametersCompleted, userState, new object[] {
                    token, 
                    deviceTypeID});
        }
        /// <summary>
        /// This is the raw Begin form. Complete it with EndGetDeviceTypeParameters.
        /// </summary>
        public System.IAsyncResult BeginGetDeviceTypeParameters(byte[] token, int deviceTypeID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDeviceTypeParameters(token, deviceTypeID, callback, asyncState);
        }
        /// <summary>
        /// parameters is assigned only by this End call.
        /// </summary>
        public Result EndGetDeviceTypeParameters(out System.Collections.Generic.List<PlugInParameter
                > parameters, 
 
            System.IAsyncResult result) {
            return base.Channel.EndGetDeviceTypeParameters(out parameters, result);
        }
        /// <summary>
        /// Handlers get the Result at index 0 and the errors list at index 1.
        /// </summary>
        public event System.EventHandler<UpdateDeviceCompletedEventArgs> UpdateDeviceCompleted;
        /// <summary>
        /// errors holds one UpdateEmployeeDevice entry per item the service reports, alongside the
        /// overall Result.
        /// </summary>
        public Result UpdateDevice(byte[] token, int deviceID, out System.Collections.Generic.List<UpdateEmployeeDevice
                > errors) {
            return base.Channel.UpdateDevice(token, deviceID, out errors);
        }
        /// <summary>
        /// Only the token and deviceID are sent, at a[0] and a[1]. The errors list comes back
        /// through the event.
        /// </summary>
        public void UpdateDeviceAsync(byte[] token, int deviceID, object userState) {
            base.InvokeAsync<UpdateDeviceCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginUpdateDevice(
                        (byte[])(a[0]), 
                        (int)(a[1])
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    System.Collections.Generic.List<UpdateEmployeeDevice
                    > a;
                    // The errors out comes before the handle and goes to index 1 of the handler
                    // array.
                    Result b = base.Channel.EndUpdateDevice(
                        out  a,
                        n);
                    return new object[] {
                    ((object)(b)), 
                    ((object)(a))};
                }, UpdateDeviceCompleted, userState, new object[] {
                    token, 
                    deviceID});
        }
        /// <summary>
        /// This is the raw Begin form for the update. The errors list is returned by
        /// EndUpdateDevice.
        /// </summary>
        public System.IAsyncResult BeginUpdateDevice(byte[] token, int deviceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginUpdateDevice(token, deviceID, callback, asyncState);
        }
        /// <summary>
        /// errors is assigned only when this End call runs for the handle from BeginUpdateDevice.
        /// </summary>
        public Result EndUpdateDevice(out System.Collections.Generic.List<UpdateEmployeeDevice
                > errors, 
 
            System.IAsyncResult result) {
            return base.Channel.EndUpdateDevice(out errors, result);
        }
        /// <summary>
        /// Handlers get only the Result at index 0.
        /// </summary>
        public event System.EventHandler<OverwriteDeviceCompletedEventArgs> OverwriteDeviceCompleted;
        /// <summary>
        /// OverwriteDevice returns only a Result, with no per-employee error list, unlike
        /// UpdateDevice.
        /// </summary>
        public Result OverwriteDevice(byte[] token, int deviceID) {
            return base.Channel.OverwriteDevice(token, deviceID);
        }
        /// <summary>
        /// The token and deviceID go at a[0] and a[1], and deviceID is unboxed as int.
        /// </summary>
        public void OverwriteDeviceAsync(byte[] token, int deviceID, object userState) {
            base.InvokeAsync<OverwriteDeviceCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginOverwriteDevice(
                        (byte[])(a[0]), 
                        (int)(a[1])
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    // EndOverwriteDevice yields only the Result, matching the blocking form.
                    Result a = base.Channel.EndOverwriteDevice(n);
                    return new object[] {
                    ((object)(a))};
                }, OverwriteDeviceCompleted, userState, new object[] {
                    token, 
                    deviceID});
        }
        /// <summary>
        /// This is the raw Begin form. Complete it with EndOverwriteDevice.
        /// </summary>
        public System.IAsyncResult BeginOverwriteDevice(byte[] token, int deviceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginOverwriteDevice(token, deviceID, callback, asyncState);
        }
        /// <summary>
        /// Pass the handle from BeginOverwriteDevice.
        /// </summary>
        public Result EndOverwriteDevice(System.IAsyncResult result) {
            return base.Channel.EndOverwriteDevice(result);
        }
        /// <summary>
        /// Handlers get the Result at index 0 and the List of DeviceEmployeeStatus at index 1.
        /// </summary>
        public event System.EventHandler<GetDeviceCurrentEmployeeCompletedEventArgs> GetDeviceCurrentEmployeeCompleted;
        /// <summary>
        /// moreDetail is forwarded unchanged to the service.
        /// </summary>
        public Result GetDeviceCurrentEmployee(byte[] token, int deviceID, bool moreDetail, out System.Collections.Generic.List<DeviceEmployeeStatus
                > employees) {
            return base.Channel.GetDeviceCurrentEmployee(token, deviceID, moreDetail, out employees);
        }
        /// <summary>
        /// deviceID and moreDetail are boxed at a[1] and a[2] and unboxed as int and bool.
        /// </summary>
        public void GetDeviceCurrentEmployeeAsync(byte[] token, int deviceID, bool moreDetail, object userState) {
            base.InvokeAsync<GetDeviceCurrentEmployeeCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginGetDeviceCurrentEmployee(
                        (byte[])(a[0]), 
                        (int)(a[1]), 
                        (bool)(a[2])
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    System.Collections.Generic.List<DeviceEmployeeStatus
                    > a;
                    // The employees out comes before the async handle.
                    Result b = base.Channel.EndGetDeviceCurrentEmployee(
                        out  a,
                        n);
                    return new object[] {
                    ((object)(b)), 
                    ((object)(a))};
                }, GetDeviceCurrentEmployeeCompleted, userState, new object[] {
                    token, 
                    deviceID, 
                    moreDetail});
        }
        /// <summary>
        /// This is the raw Begin form. Complete it with EndGetDeviceCurrentEmployee.
        /// </summary>
        public System.IAsyncResult BeginGetDeviceCurrentEmployee(byte[] token, int deviceID, bool moreDetail, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDeviceCurrentEmployee(token, deviceID, moreDetail, callback, asyncState);
        }
        /// <summary>
        /// employees is assigned only by this End call.
        /// </summary>
        public Result EndGetDeviceCurrentEmployee(out System.Collections.Generic.List<DeviceEmployeeStatus
                > employees, 
 
            System.IAsyncResult result) {
            return base.Channel.EndGetDeviceCurrentEmployee(out employees, result);
        }
        /// <summary>
        /// Handlers get the Result at index 0 and the List of DeviceUpdate at index 1.
        /// </summary>
        public event System.EventHandler<GetDeviceUpdatePreviewCompletedEventArgs> GetDeviceUpdatePreviewCompleted;
        /// <summary>
        /// This returns the preview list for the device. Pair it with UpdateDevice to apply the
        /// changes.
        /// </summary>
        public Result GetDeviceUpdatePreview(byte[] token, int deviceID, out System.Collections.Generic.List<DeviceUpdate
                > results) {
            return base.Channel.GetDeviceUpdatePreview(token, deviceID, out results);
        }
        /// <summary>
        /// Only the token and deviceID are packed, at a[0] and a[1].
        /// </summary>
        public void GetDeviceUpdatePreviewAsync(byte[] token, int deviceID, object userState) {
            base.InvokeAsync<GetDeviceUpdatePreviewCompletedEventArgs>(
                (object[] a, System.AsyncCallback b, object c) => { return base.Channel.BeginGetDeviceUpdatePreview(
                        (byte[])(a[0]), 
                        (int)(a[1])
                        , b, c); },
                delegate(System.IAsyncResult n) {
                    System.Collections.Generic.List<DeviceUpdate
                    > a;
                    // The results out comes before the async handle and is placed at index 1.
                    Result b = base.Channel.EndGetDeviceUpdatePreview(
                        out  a,
                        n);
                    return new object[] {
                    ((object)(b)), 
                    ((object)(a))};
                }, GetDeviceUpdatePreviewCompleted, userState, new object[] {
                    token, 
                    deviceID});
        }
        /// <summary>
        /// This is the raw Begin form for the preview. Complete it with EndGetDeviceUpdatePreview.
        /// </summary>
        public System.IAsyncResult BeginGetDeviceUpdatePreview(byte[] token, int deviceID, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetDeviceUpdatePreview(token, deviceID, callback, asyncState);
        }
        /// <summary>
        /// results is filled only when this End call completes.
        /// </summary>
        public Result EndGetDeviceUpdatePreview(out System.Collections.Generic.List<DeviceUpdate
                > results, 
 
            System.IAsyncResult result) {
            return base.Channel.EndGetDeviceUpdatePreview(out results, result);
        }
        public event System.EventHandler<GetDeviceExtraSettingCompletedEventArgs> GetDeviceExtraSettingCompleted;
        /// <summary>
        /// This has only a blocking form in this class, with no Begin/End or Async variant and no
        /// completed event. settingRequest lists the keys asked for, and specials returns them as
        /// string pairs.
        /// </summary>
        public Result GetDeviceExtraSetting(byte[] token, int deviceID, System.Collections.Generic.List<string> settingRequest, out System.Collections.Generic.Dictionary<string, string
                > specials) {
            // settingRequest is handed to the channel as given, and specials is assigned from the
            // channel's out value. Nothing here checks that the returned keys match the ones
            // requested.
            return base.Channel.GetDeviceExtraSetting(token, deviceID, settingRequest, out specials);
        }
    }
}

#pragma warning restore 1591
