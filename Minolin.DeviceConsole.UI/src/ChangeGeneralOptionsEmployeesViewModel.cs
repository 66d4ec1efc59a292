/*
 * Drives a window that edits shared settings of several employees at once: admin devices,
 * identification kinds, identification mode, the Inclusive flag and extra properties. The
 * constructor merges the employees' current values into shared or tri-state starting values. It
 * then starts a chain of asynchronous client-socket calls, each begun from the previous call's
 * completed handler: every page of devices, then device categories, then the extra-property
 * schema. Save packs the user's choices into a tuple that travels as user state through a second
 * chain: fetch the first still-selected employee, rewrite its record, edit it, then fetch the
 * next, until none is selected and the dialog closes with a true result. Each handler shows a
 * message box and ends its chain on a connection error or an unexpected result code.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Minolin.DeviceConsole.ClientSocket;
using Minolin.Presentation.Markup;
using Solmevel.Presentation;
using Solmevel.ServiceModel;
using Minolin.DeviceConsole.UI.SettingProvider;
using Minolin.DeviceConsole.Resource.Properties;
using Minolin.Presentation.Controls;

namespace Minolin.DeviceConsole.UI
{
    /// <summary>
    /// Every public property is kept in the PresentationEntity value store through GetValue and
    /// SetValue, under a key equal to the property's name.
    /// </summary>
    public class ChangeGeneralOptionsEmployeesViewModel : PresentationEntity
    {
        #region Prv


        /// <summary>
        /// One socket serves every request; its completed events are subscribed once in the
        /// constructor, so each response from any call lands in the handlers below.
        /// </summary>
        private ClientSocketClass prvClientSocket;
        private ChangeGeneralOptionsEmployeesWindow prvWindow;
        /// <summary>
        /// Keyed by the schema item's UniqueDeviceType; filled in
        /// CS_GetEmployeeExtraPropartySchemaCompleted and read by Save, which sends an empty extra
        /// list if the schema has not arrived yet.
        /// </summary>
        private Dictionary<string, UIProvider> prvExtraInfo;
        /// <summary>
        /// For each identification mode, two flag sets; GetAuthenticatioMode tests the bits of both
        /// against the identification kinds every employee has.
        /// </summary>
        private readonly Dictionary<IdentificationType, Tuple<IdentificationModeFlag, IdentificationModeFlag>> prvModes;
        /// <summary>
        /// Tri-state admin flag per device ID: true when every employee administers the device,
        /// null when only some do; devices in neither case get false in CS_GetDevicesCompleted.
        /// </summary>
        private Dictionary<int, bool?> prvAdminDevices;
        #endregion
        #region Ctor
        /// <summary>
        /// The list must be non-empty, since First throws InvalidOperationException on an empty
        /// list.
        /// </summary>
        public ChangeGeneralOptionsEmployeesViewModel(ChangeGeneralOptionsEmployeesWindow wn, List<Employee> list)
        {
            prvWindow = wn;

            prvExtraInfo = new Dictionary<string, UIProvider>();

            // Handlers are attached before any request is sent, so no completed event can fire
            // unhandled.
            prvClientSocket = new ClientSocketClass(ApplicationSettings.Instance.ServiceCommunicationAddress, App.BindingOptions);
            prvClientSocket.GetDevicesCompleted += CS_GetDevicesCompleted;
            prvClientSocket.GetDeviceCategoriesCompleted += CS_GetDeviceCategoriesCompleted;
            prvClientSocket.GetEmployeeExtraPropartySchemaCompleted += CS_GetEmployeeExtraPropartySchemaCompleted;
            prvClientSocket.EditEmployeeCompleted += CS_EditEmployeeCompleted;
            prvClientSocket.GetEmployeeCompleted += CS_GetEmployeeCompleted;

            wn.BusyIndicatorShow();
            // Every row starts selected; the save chain walks the selected rows and deselects each
            // one as it is processed.
            Employees = Helper.ToObservableCollection(list.Select(n => new EmployeeDataView(n) { IsSelected = true }));

            // Starts from the first employee's kinds and is narrowed by intersection in the loop,
            // so only kinds every employee has survive; for example {Card, Face} with {Card,
            // Fingerprint} leaves {Card}.
            List<DeviceIdentificationType> commonDeviceidentification = new List<DeviceIdentificationType>(list.First().IdentificationInfos.Select(n => n.IdentificationTypeID));
            // Grows by union in the loop, so it holds every identification info of any employee,
            // with duplicates decided by IdentificationInfoComper.
            List<IdentificationInfo> groupInfoss = new List<IdentificationInfo>(list.First().IdentificationInfos);

            // Counts, per admin device ID, how many employees list it.
            Dictionary<int, int> dicAdmin = new Dictionary<int, int>();
            foreach (Employee emp in list)
            {
                commonDeviceidentification = commonDeviceidentification.Intersect(emp.IdentificationInfos.Select(n => n.IdentificationTypeID)).ToList();
                groupInfoss = groupInfoss.Union(emp.IdentificationInfos, new IdentificationInfoComper()).ToList();
                if (emp.AdminDeviceIDs != null)
                {
                    foreach (int devid in emp.AdminDeviceIDs)
                    {
                        if (dicAdmin.ContainsKey(devid))
                        {
                            dicAdmin[devid]++;
                        }
                        else
                        {
                            dicAdmin.Add(devid, 1);
                        }
                    }
                }
            }

            prvAdminDevices = new Dictionary<int, bool?>();
            foreach (int devids in dicAdmin.Keys)
            {
                // Example: with 3 employees, a device counted 3 times becomes true and one counted
                // 2 times becomes null.
                prvAdminDevices.Add(devids, dicAdmin[devids] == list.Count ? true : (bool?)null);
            }

            // The user-state tuple holds the page number and the list that gathers devices across
            // pages, and is carried into CS_GetDevicesCompleted.
            prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, 1, new Tuple<int, List<Device>>(1, new List<Device>()));

            // One row per merged info; the flag matching its kind is set, and a Password or Iris
            // info sets only Iris or none of the four.
            IdentificatonInfos = Helper.ToObservableCollection(groupInfoss.Select(n => new CategoreDeviceClinet
            {
                CategoryID = n.CategoryID,
                IsEnableCard = n.IdentificationTypeID == DeviceIdentificationType.Card,
                IsEnableFace = n.IdentificationTypeID == DeviceIdentificationType.Face,
                IsEnableFingerprint = n.IdentificationTypeID == DeviceIdentificationType.Fingerpirnt,
                IsEnableIris = n.IdentificationTypeID == DeviceIdentificationType.Iris
            }));

            prvModes = new Dictionary<Minolin.DeviceConsole.ClientSocket.IdentificationType, Tuple<IdentificationModeFlag, IdentificationModeFlag>>();
            prvModes.Add(IdentificationType.NONE, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.None, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.OnlyCard, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.OnlyPassword, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.OnlyFingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Fingerprint, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.OnlyFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Face, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.CardOrPassword, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.CardOrFingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.CardOrFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Face, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.CardAndPassword, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.CardAndFingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.CardAndFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.PasswordOrFingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.PasswordOrFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Face, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.PasswordAndFingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.PasswordAndFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.FingerprintOrFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.FingerprintAndFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.CardOrPasswordOrFingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.CardAndPasswordOrFingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And, IdentificationModeFlag.Fingerprint));
            prvModes.Add(IdentificationType.PasswordAndFingerprintOrCard, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IdentificationModeFlag.Card));
            prvModes.Add(IdentificationType.PasswordAndFingerprintOrCardOrFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face, IdentificationModeFlag.Card));
            prvModes.Add(IdentificationType.PasswordAndFaceOrFingerprintOrCard, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.Card));
            prvModes.Add(IdentificationType.CardAndPasswordOrFingerprintOrFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And, IdentificationModeFlag.Face));
            prvModes.Add(IdentificationType.CardAndPasswordAndFaceOrFingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.CardAndFaceOrFingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.Fingerprint));
            prvModes.Add(IdentificationType.CardAndFingerprintOrFaceOrPassword, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.CardOrPasswordAndFingerprintOrFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.CardAndPasswordAndFingerprintOrFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.PasswordAndFingerprintOrCardAndPassword, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IdentificationModeFlag.Face));
            prvModes.Add(IdentificationType.PasswordAndFaceOrFingerprint, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.Fingerprint));
            prvModes.Add(IdentificationType.CardAndFingerprintOrFaceOrFingerprintOrFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.CardAndFingerprintOrFaceAndFingerprintOrFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IdentificationModeFlag.Face));
            prvModes.Add(IdentificationType.CardAndFingerprintOrFaceAndFingerprintOrFaceOrCard, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.CardAndPasswordOrFingerprintOrFaceOrCard, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.CardOrPasswordAndFingerprintOrFaceOrCard, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.None));
            prvModes.Add(IdentificationType.CardOrPasswordAndFingerprintOrFaceAndCardAndPassword, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.Card));
            prvModes.Add(IdentificationType.CardOrFaceAndPasswordOrFingerprintAndCardAndPassword, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And));
            prvModes.Add(IdentificationType.CardOrFingerprintAndFingerprintOrFaceAndCardAndPassword, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Face | IdentificationModeFlag.And, IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And));
            prvModes.Add(IdentificationType.CardOrPasswordAndFingerprintOrFaceAndCardAndFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.And, IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And));
            prvModes.Add(IdentificationType.CardOrPasswordAndFingerprintAndFace, new Tuple<IdentificationModeFlag, IdentificationModeFlag>(IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.And, IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face));

            // Must run after prvModes is filled, because GetAuthenticatioMode filters that table.
            IdentificationTypes = GetAuthenticatioMode(commonDeviceidentification);

            bool Inclusive = list.First().Inclusive;
            // Mixed values across employees leave the tri-state Inclusive as null.
            if (list.Any(n => Inclusive != n.Inclusive))
            {
                this.Inclusive = null;
            }
            else
            {
                // When all employees agree, the stored value is the negation of their shared
                // Inclusive.
                this.Inclusive = !Inclusive;
            }

            var vmc = list.First().IdentificationType;

            // A mode is preselected only when every employee has the same one; FirstOrDefault
            // yields null if that mode was filtered out of IdentificationTypes.
            if (!list.Any(n => n.IdentificationType != vmc))
            {
                SelectedIdentificationType = IdentificationTypes.FirstOrDefault(n => n.ID == (int)vmc);
            }
        }

        #endregion Ctor
        #region ClientSocket

        /// <summary>
        /// Second half of each save step: after an employee is edited, moves on to the next
        /// selected row.
        /// </summary>
        private void CS_EditEmployeeCompleted(object sender, ClientSocketClass.EditEmployeeCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.RecordSaveSuccessfully)
                {
                    // The row just saved was deselected in CS_GetEmployeeCompleted, so this finds
                    // the next one still waiting.
                    EmployeeDataView emp = Employees.FirstOrDefault(n => n.IsSelected);
                    if (emp != null)
                    {
                        // The same Save tuple is passed on, so every employee receives the same
                        // choices.
                        prvClientSocket.GetEmployeeAsync(App.Token, emp.Original.ID, e.UserState);
                        prvWindow.BusyIndicatorShow();

                    }
                    else
                    {
                        // With no selected row left, every employee has been saved and the dialog
                        // closes with a true result.
                        prvWindow.DialogResult = true;
                    }

                }
                else
                {
                    // A failed save ends the chain; rows already saved stay deselected, so calling
                    // Save again resumes with the remaining ones.
                    ExMessageBoxWpf.ShowMessageBox(prvWindow, Helper.GetMessage(e.Result), Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(prvWindow, Resources.Err_ConnectinonError, Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

            }
            prvWindow.BusyIndicatorHide();
        }

        /// <summary>
        /// First half of each save step: merges the Save choices into the freshly fetched record
        /// and sends the edit.
        /// </summary>
        private void CS_GetEmployeeCompleted(object sender, ClientSocketClass.GetEmployeeCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.DataFetched)
                {
                    // Item1 holds devices left indeterminate, Item2 devices checked for admin,
                    // Item3 the chosen mode, Item4 the extra data, in the order Save builds them.
                    Tuple<List<DeviceAmin>, List<DeviceAmin>, IdentificationType?, List<EmployeeExtraData>> info = (Tuple<List<DeviceAmin>, List<DeviceAmin>, IdentificationType?, List<EmployeeExtraData>>)e.UserState;
                    // First throws if no row has the fetched employee's code.
                    EmployeeDataView emp = Employees.First(n => n.PerssonelCode == e.Employee.Code);
                    // Deselected before the edit so CS_EditEmployeeCompleted picks the next row.
                    emp.IsSelected = false;
                    // Checked devices are granted only when the device's group is one of this
                    // employee's groups.
                    List<int> groups = info.Item2.Where(n => e.Employee.GroupIDs.Any(s => s == n.Device.GroupID)).Select(n => n.Device.ID).ToList();
                    // Existing admin devices are kept only if they are indeterminate; devices
                    // cleared to false drop out. Example: groups {2}, checked A (group 2) and B
                    // (group 3), existing {C, D}, indeterminate {C} gives {A, C}.
                    groups.AddRange((e.Employee.AdminDeviceIDs ?? Enumerable.Empty<int>()).Where(n => info.Item1.Any(i => i.Device.ID == n)));
                    e.Employee.AdminDeviceIDs = groups;
                    if (info.Item3 != null)
                    {
                        // A null Item3 means no mode was chosen, so the fetched record's mode is
                        // left as it is.
                        e.Employee.IdentificationType = info.Item3.Value;
                    }
                    // The fresh server record is trimmed to the identification kind/category pairs
                    // still present on the local copy, which is how removals made in
                    // IdentificatonInfo_EventRequest reach the server.
                    e.Employee.IdentificationInfos = e.Employee.IdentificationInfos.Where(n => emp.Original.IdentificationInfos.Any(s => s.IdentificationTypeID == n.IdentificationTypeID && s.CategoryID == n.CategoryID)).ToList();
                    // Extra data is replaced wholesale with the values gathered from the
                    // providers.
                    e.Employee.ExtraInfos = info.Item4;
                    // The info tuple rides along as user state so CS_EditEmployeeCompleted can
                    // pass it to the next fetch.
                    prvClientSocket.EditEmployeeAsync(App.Token, emp.Original, e.Employee, info);
                    prvWindow.BusyIndicatorShow();
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(prvWindow, Helper.GetMessage(e.Result), Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(prvWindow, Resources.Err_ConnectinonError, Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

            }
            prvWindow.BusyIndicatorHide();
        }

        /// <summary>
        /// Last link of the load chain: builds an input panel per extra-property schema item and
        /// pre-fills values all employees share.
        /// </summary>
        private void CS_GetEmployeeExtraPropartySchemaCompleted(object sender, ClientSocketClass.GetEmployeeExtraPropartySchemaCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.DataFetched)
                {
                    if (e.ExtraPropartys != null)
                    {
                        foreach (var item in e.ExtraPropartys)
                        {
                            // Dictionary.Add throws ArgumentException if two schema items share a
                            // UniqueDeviceType.
                            UIProvider uip = new UIProvider(item, 0);
                            prvExtraInfo.Add(item.UniqueDeviceType, uip);
                            prvWindow.uxExtraInfoStackPanel.Children.Add(uip.GetXaml());

                            // Employees with no extra data are left out of the common-value
                            // calculation.
                            if (Employees.Count(n => n.Original?.ExtraInfos != null) > 0)
                            {
                                // Aggregate without a seed starts from the first employee's list
                                // and keeps only entries whose name, value and device-type key
                                // also appear in each later list; for example {x=1, y=2} and {x=1,
                                // y=3} leave {x=1}.
                                var r = Employees.Where(n => n.Original?.ExtraInfos != null).Select(n => n.Original?.ExtraInfos).Aggregate((result, s) =>
                               {
                                   if (result == null)
                                       result = new List<EmployeeExtraData>();
                                   result = result.Where(q => s.Any(w => w.UniqueName == q.UniqueName && Equals(w.Value, q.Value) && w.DeviceTypeKey == q.DeviceTypeKey)).ToList();
                                   return result;
                               });

                                if (r != null)
                                {
                                    foreach (var item1 in r)
                                    {
                                        // Each shared entry is written into this provider by its
                                        // UniqueName, so the panel opens with values common to all
                                        // employees.
                                        uip[item1.UniqueName] = item1.Value;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(prvWindow, Helper.GetMessage(e.Result), Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(prvWindow, Resources.Err_ConnectinonError, Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

            }
            prvWindow.BusyIndicatorHide();
        }

        /// <summary>
        /// Fills category names on the identification rows, then asks for the extra-property
        /// schema.
        /// </summary>
        private void CS_GetDeviceCategoriesCompleted(object sender, ClientSocketClass.GetDeviceCategoriesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.DataFetched)
                {
                    foreach (var IdentificatonInfo in IdentificatonInfos)
                    {
                        // FirstOrDefault yields null for an unknown category ID, and reading
                        // Description then throws NullReferenceException.
                        IdentificatonInfo.CategoryName = e.Categories.FirstOrDefault(n => n.CategotyID == IdentificatonInfo.CategoryID).Description;
                        // Removal requests are wired here, so rows can be removed only after
                        // categories have loaded.
                        IdentificatonInfo.EventRequest += IdentificatonInfo_EventRequest;
                    }
                    // The schema is requested for the fa-IR culture.
                    prvClientSocket.GetEmployeeExtraPropartySchemaAsync(App.Token, "fa-IR", null);
                    prvWindow.BusyIndicatorShow();

                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(prvWindow, Helper.GetMessage(e.Result), Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(prvWindow, Resources.Err_ConnectinonError, Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

            }
            prvWindow.BusyIndicatorHide();
        }


        /// <summary>
        /// Removes one identification kind and category pair from every employee's local copy and
        /// from the shown rows.
        /// </summary>
        private void IdentificatonInfo_EventRequest(object sender, EventRequestArgs e)

        {
            CategoreDeviceClinet cat = (CategoreDeviceClinet)sender;

            // Refuses when some employee has this pair as its only identification info, so no
            // employee is left with none.
            bool isAny = Employees.Any(n => n.Original.IdentificationInfos.Any(s => s.IdentificationTypeID == e.IdentificationType && cat.CategoryID == s.CategoryID) && n.Original.IdentificationInfos.Count == 1);

            if (isAny)
            {
                ExMessageBoxWpf.ShowMessageBox(prvWindow, "no message 105 ChangeGeneralOptionsEmployees Window");
                return;
            }

            foreach (var emp in Employees)
            {
                // FirstOrDefault gives null for employees without the pair, and List.Remove(null)
                // then returns false and changes nothing.
                emp.Original.IdentificationInfos.Remove(emp.Original.IdentificationInfos.FirstOrDefault(n => n.IdentificationTypeID == e.IdentificationType && cat.CategoryID == n.CategoryID));

            }

            // Only the local copies change here; CS_GetEmployeeCompleted trims the server record
            // to them during Save.
            IdentificatonInfos.Remove(cat);
        }

        /// <summary>
        /// Gathers every page of devices, then builds the device rows with their tri-state admin
        /// flags.
        /// </summary>
        private void CS_GetDevicesCompleted(object sender, ClientSocketClass.GetDevicesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                if (e.Result == Result.DataFetched)
                {
                    Tuple<int, List<Device>> tp = (Tuple<int, List<Device>>)e.UserState;
                    // The page's devices are appended to the list shared by all pages of this
                    // load.
                    tp.Item2.AddRange(e.Devices);

                    if (!e.IsLastPage)
                    {
                        // Example: page 1 is not last, so page 2 is requested and the same list
                        // goes along for appending.
                        prvClientSocket.GetDevicesAsync(App.Token, null, null, null, null, tp.Item1 + 1, new Tuple<int, List<Device>>(tp.Item1 + 1, tp.Item2));
                        prvWindow.BusyIndicatorShow();

                    }
                    else
                    {
                        // Categories are requested once, only after the last device page.
                        prvClientSocket.GetDeviceCategoriesAsync(App.Token, null);


                        // Flattens the group IDs of all employees into one distinct set.
                        var useable = Employees.Select(n => n.Original.GroupIDs).Aggregate(new List<int>(), (result, item) =>
                        {

                            result.AddRange(item);
                            return result;
                        }).Distinct().AsEnumerable();

                        ObservableCollection<DeviceAmin> deviceAdmins = new ObservableCollection<DeviceAmin>();
                        foreach (Device device in tp.Item2)
                        {
                            // The second argument is true when the device's group is among the
                            // employees' groups; the last is the tri-state admin flag, false for
                            // devices no employee administers.
                            deviceAdmins.Add(new DeviceAmin(device.Name, useable.Any(n => n == device.GroupID), device, prvAdminDevices.ContainsKey(device.ID) ? prvAdminDevices[device.ID] : false));
                        }
                        // Devices is set only after the last page, so before that Save finds it
                        // null.
                        Devices = deviceAdmins;
                    }



                }
                else
                {
                    ExMessageBoxWpf.ShowMessageBox(prvWindow, Helper.GetMessage(e.Result), Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
                }
            }
            else
            {
                ExMessageBoxWpf.ShowMessageBox(prvWindow, Resources.Err_ConnectinonError, Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);

            }
            prvWindow.BusyIndicatorHide();
        }
        #endregion ClientSocket
        #region Helper
        /// <summary>
        /// Returns the modes from the IdentificationTypes resource that use only kinds every
        /// employee has, plus the first resource entry.
        /// </summary>
        private ObservableCollection<NameIDPair> GetAuthenticatioMode(List<DeviceIdentificationType> infos)
        {
            List<NameIDPair> nameIdPairs =
                     ResourceUtility.CreateNameIDPair(typeof(Resources), "IdentificationTypes", ExtractType.Sequential, '/', 1);
            // Every kind flag plus And, used as the full set to compute what is missing.
            IdentificationModeFlag allIdent = IdentificationModeFlag.Card | IdentificationModeFlag.Password | IdentificationModeFlag.Fingerprint | IdentificationModeFlag.Face | IdentificationModeFlag.And;
            IdentificationModeFlag idenM = IdentificationModeFlag.None;
            // ORs in the flag for each kind every employee has; Iris and unknown kinds add
            // nothing.
            foreach (var item in infos)
            {
                switch (item)
                {
                    case DeviceIdentificationType.Password:
                        idenM = IdentificationModeFlag.Password | idenM;
                        break;
                    case DeviceIdentificationType.Card:
                        idenM = IdentificationModeFlag.Card | idenM;
                        break;
                    case DeviceIdentificationType.Fingerpirnt:
                        idenM = IdentificationModeFlag.Fingerprint | idenM;
                        break;
                    case DeviceIdentificationType.Face:
                        idenM = IdentificationModeFlag.Face | idenM;
                        break;
                    case DeviceIdentificationType.Iris:
                        break;
                    default:
                        break;
                }
            }

            // And is put into both sets so it never counts as missing.
            idenM = idenM | IdentificationModeFlag.And;

            // Subtraction removes from allIdent the flags idenM holds; with single-bit flags this
            // leaves the missing kinds. Example: Card and Fingerprint available leaves Password
            // and Face.
            IdentificationModeFlag notidn = (IdentificationModeFlag)((int)allIdent - (int)idenM);


            // A mode is kept when its two sets use at least one available kind and no missing
            // kind. With Card and Fingerprint available, OnlyCard and CardOrFingerprint are kept,
            // CardOrPassword is dropped for Password, and NONE is dropped for using no kind.
            var ss = prvModes.Where(n => (n.Value.Item1 & idenM | n.Value.Item2 & idenM | IdentificationModeFlag.And) != IdentificationModeFlag.And
            && (n.Value.Item1 & notidn | notidn & n.Value.Item2 | IdentificationModeFlag.And) == IdentificationModeFlag.And).Select(n => n.Key);


            // Resource entries are matched to the kept modes by ID, keeping resource order.
            ObservableCollection<NameIDPair> namep = Helper.ToObservableCollection(nameIdPairs.Where(n => ss.Any(k => (int)k == n.ID)));
            // The first resource entry is appended at the end whatever the filter decided.
            namep.Add(nameIdPairs.First());
            return namep;

        }
        #endregion Helper
        #region Properties
        public ObservableCollection<EmployeeDataView> Employees
        {
            get { return GetValue<ObservableCollection<EmployeeDataView>>("Employees"); }
            set { SetValue("Employees", value); }
        }

        public ObservableCollection<DeviceAmin> Devices
        {
            get { return GetValue<ObservableCollection<DeviceAmin>>("Devices"); }
            set { SetValue("Devices", value); }
        }


        public ObservableCollection<CategoreDeviceClinet> IdentificatonInfos
        {
            get { return GetValue<ObservableCollection<CategoreDeviceClinet>>("IdentificatonInfos"); }
            set { SetValue("IdentificatonInfos", value); }
        }

        public ObservableCollection<NameIDPair> IdentificationTypes
        {
            get { return GetValue<ObservableCollection<NameIDPair>>("IdentificationTypes"); }
            set { SetValue("IdentificationTypes", value); }
        }

        public NameIDPair SelectedIdentificationType
        {
            get { return GetValue<NameIDPair>("SelectedIdentificationType"); }
            set { SetValue("SelectedIdentificationType", value); }
        }

        public bool? Inclusive
        {
            get { return GetValue<bool?>("Inclusive"); }

            set { SetValue("Inclusive", value); }
        }
        #endregion
        #region Method
        /// <summary>
        /// Starts the save chain from the first still-selected employee.
        /// </summary>
        public void Save()
        {
            // Devices checked for admin that can also be admin; CS_GetEmployeeCompleted grants
            // them only within each employee's groups.
            var selectAdmin = Devices.Where(n => n.IsSelectedDevice == true && n.IsCanBeAdmin == true).ToList();
            // Indeterminate devices; each employee keeps its own admin state for these.
            var navselectAdmin = Devices.Where(n => n.IsSelectedDevice == null).ToList();

            IdentificationType? idt = null;
            if (SelectedIdentificationType != null)
            {
                // The selected pair's ID is cast back to the identification mode it was matched
                // from.
                idt = (IdentificationType)(SelectedIdentificationType?.ID);
            }

            var extraD = new List<EmployeeExtraData>();
            // Flattens every provider's bound values into extra-data records tagged with the
            // schema key.
            foreach (var item in prvExtraInfo)
            {
                foreach (var item1 in item.Value.BindingObject)
                {
                    extraD.Add(new EmployeeExtraData
                    {
                        DeviceTypeKey = item.Key,
                        UniqueName = item1.Key,
                        Value = item1.Value
                    });
                }
            }

            // The item order is what CS_GetEmployeeCompleted reads: indeterminate, checked, mode,
            // extra data.
            Tuple<List<DeviceAmin>, List<DeviceAmin>, IdentificationType?, List<EmployeeExtraData>> argument = new Tuple<List<DeviceAmin>, List<DeviceAmin>, IdentificationType?, List<EmployeeExtraData>>(navselectAdmin, selectAdmin, idt, extraD);
            EmployeeDataView emp = Employees.FirstOrDefault(n => n.IsSelected);
            if (emp != null)
            {
                prvClientSocket.GetEmployeeAsync(App.Token, emp.Original.ID, argument);
                prvWindow.BusyIndicatorShow();
            }
            else
            {
                // Shown when no row is still selected, for example after every employee has been
                // saved.
                ExMessageBoxWpf.ShowMessageBox(prvWindow, Resources.SelectOneItem, Resources.Error, MessageBoxFaButtons.OK, MessageBoxFaIcon.Error);
            }

        }
        #endregion
    }
}
