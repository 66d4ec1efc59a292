/*
 * Hosts the parking devices for the microservice. The constructor checks the hosting settings,
 * builds a base address and wires plate recognition events to Process. At start, ExecuteAsync
 * syncs the plug-in types found by the PlugInManager into stored device types and their
 * parameters. It then uses the synced parameter IDs to start plate recognition and open serial
 * card readers on the stored devices. Plate reads and card data both end in Process, which
 * resolves the device's parking and door, pushes plate reads to the operators' sockets and runs
 * the charge calculation for non-local devices.
 */
using Minolin.Core;
using Minolin.Core.DependencyInjection;
using Minolin.Core.ParkingManagement.PlugIn;
using Minolin.Core.SqlHelper;
using Minolin.MicroService.ServiceModel;
using Minolin.ParkingManagement.Definition;
using Minolin.ParkingManagement.MicroService.Classes;
using Minolin.ParkingManagement.MicroService.Controllers;
using Minolin.ParkingManagement.Shared;
using Minolin.ParkingManagement.Shared.PlateAPI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

using Tuple = System.Tuple;
using Dictionary = System.Collections.Generic.Dictionary<string, object>;

namespace Minolin.ParkingManagement.MicroService
{
    public class DeviceBackgroundService : Microsoft.Extensions.Hosting.BackgroundService
    {
        /// <summary>
        /// Settings are read in the constructor to validate the hosting mode and build
        /// _BaseAddress; each failed check logs a fatal entry and then throws.
        /// </summary>
        readonly IWebApiSettings _Settings;
        readonly FileLogger _Logger;
        readonly string _BaseAddress;
        readonly ServiceController _ServiceController;
        readonly DeviceController _DeviceController;
        /// <summary>
        /// One PlateRecognition instance serves every plate device started in ExecuteAsync, and its
        /// PlateEventHandler routes each read into Process.
        /// </summary>
        readonly PlateRecognition _PlateRecognition;

        public DeviceBackgroundService(FileLogger loggerBase, IWebApiSettings webApiSettings, IWritableOptions<Classes.ConfigurationJson> writableOptions)
        {
            _Settings = webApiSettings;
            _Logger = loggerBase;

            // In Http.Sys mode the Url setting is taken whole as the base address, so it must be
            // present and, when HTTPS is on, must start with "https".
            if (_Settings.UseHttpSys)
            {
                if (string.IsNullOrWhiteSpace(_Settings.Url))
                {
                    _Logger.AddLog("No valid url specified for using Http.Sys", Core.LoggingLevel.Fatal);
                    throw new InvalidOperationException("No valid url specified for using Http.Sys");
                }

                if (_Settings.UseHttps && !_Settings.Url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                {
                    _Logger.AddLog("You must specify 'https' url", Core.LoggingLevel.Fatal);
                    throw new InvalidOperationException("You must specify 'https' url");
                }

                _BaseAddress = _Settings.Url;
            }
            else
            {
                if (_Settings.IPAddress == null)
                {
                    _Logger.AddLog("There is no valid ip address specified for web api service", Core.LoggingLevel.Fatal);
                    throw new InvalidOperationException("There is no valid ip address specified for web api service");
                }

                _BaseAddress = $"http{(_Settings.UseHttps ? "s" : "")}://{_Settings.IPAddress}{(_Settings.ApiPort == 80 ? "" : ":" + _Settings.ApiPort)}";

                if (!string.IsNullOrWhiteSpace(_Settings.Url))
                {
                    if (_Settings.Url[0] == '/')
                    {
                        _BaseAddress += _Settings.Url;
                    }
                    else
                    {
                        _BaseAddress += "/" + _Settings.Url;
                    }
                }

                _BaseAddress += "/";
            }

            _ServiceController = new ServiceController(loggerBase,webApiSettings,writableOptions);
            _DeviceController = new DeviceController(loggerBase);
            _PlateRecognition = new PlateRecognition();

            // The subscription is made before ExecuteAsync starts any device, so no plate read
            // arrives before the handler is attached.
            _PlateRecognition.PlateEventHandler += PlateRecognition_PlateEventHandler;
        }

        /// <summary>
        /// All the work runs synchronously before the completed task is returned, and stoppingToken
        /// is not read.
        /// </summary>
        protected override Task ExecuteAsync(CancellationToken stoppingToken)
        {
            #region PlugIn
            // The PlugIns folder is created if it is missing, so PlugInManager always gets an
            // existing path to load from.
            if (!Directory.Exists(AppContext.BaseDirectory + "PlugIns"))
            {
                var dir = Directory.CreateDirectory(AppContext.BaseDirectory + "PlugIns");
            }
            Global.PlugInManager = new Minolin.Core.ParkingManagement.PlugIns.PlugIn.PlugInManager(AppContext.BaseDirectory + "PlugIns");

            // Collects only the parameters that were inserted or updated in this run, each with
            // its stored ID. The card reader step uses them to map keys such as "com" to parameter
            // IDs.
            List<PlugInParameter> pluginParameters = new List<PlugInParameter>();

            PlugInParameterController plugInParameterController = new PlugInParameterController(_Logger);
            // The types list comes back null when the read fails. That skips the whole sync, and
            // at the later check it also skips plate recognition and card readers.
            new DeviceTypeController(_Logger).GetDeviceTypes(out List<DeviceType> types);

            if (types != null)
            {
                // Each plug-in entry is keyed by plug-in key. Item1 and Item3 of its tuple go into
                // a new DeviceType, and Item2 selects its parameter list in TypesParameters.
                foreach (var item in Global.PlugInManager.Types)
                {
                    if (!types.Any(n => n.PluginKey == item.Key))
                    {
                        var deviceType = new DeviceType(0, item.Value.Item1, item.Key, item.Value.Item3);

                        new DeviceTypeController(_Logger).AddDeviceType(deviceType, out long lastID);

                        // A lastID of 0 means the insert failed, so the type gets no parameters
                        // and is not added to types.
                        if (lastID != 0)
                        {
                            // The stored ID is copied onto the record so the type can be matched
                            // again when card reader plug-ins are opened.
                            deviceType = deviceType with { ID = lastID };

                            types.Add(deviceType);
                            foreach (var param in Global.PlugInManager.TypesParameters[item.Value.Item2])
                            {
                                var parameter = new PlugInParameter(0, lastID, param.Item1, param.Item2, param.Item3);
                                plugInParameterController.AddPlugInParameters(parameter, out long? paramID);
                                if (paramID == null)
                                {
                                    _Logger.AddLog("insert device type parameter returned an error.", Core.LoggingLevel.Error);
                                }
                                else
                                {
                                    pluginParameters.Add(parameter with { ID = paramID.Value });
                                }
                            }
                        }
                        else
                        {
                            _Logger.AddLog("insert device type returned an error.", Core.LoggingLevel.Error);
                        }
                    }
                    else
                    {
                        // For a type already stored, parameters missing by key are inserted, and
                        // the existing ones are overwritten with the plug-in's current values.
                        var type = types.First(n => n.PluginKey == item.Key);
                        plugInParameterController.GetPlugInParameters(null, type.ID, null, out List<PlugInParameter> parameters);
                        if (parameters != null)
                        {
                            foreach (var param in Global.PlugInManager.TypesParameters[item.Value.Item2])
                            {
                                if (!parameters.Any(n => n.Key == param.Item1))
                                {
                                    var parameter = new PlugInParameter(0, type.ID, param.Item1, param.Item2, param.Item3);

                                    plugInParameterController.AddPlugInParameters(parameter, out long? paramID);
                                    if (paramID == null)
                                    {
                                        _Logger.AddLog("insert device type parameter returned an error", Core.LoggingLevel.Error);
                                    }
                                    else
                                    {
                                        pluginParameters.Add(parameter with { ID = paramID.Value });
                                    }
                                }
                                else
                                {
                                    // Reusing the stored parameter ID makes the edit update the
                                    // existing row instead of adding a duplicate.
                                    var parameter = new PlugInParameter(parameters.First(n => n.Key == param.Item1).ID, type.ID, param.Item1, param.Item2, param.Item3);

                                    var result = plugInParameterController.EditPlugInParameters(new List<PlugInParameter> { parameter });
                                    // Only an Ok result counts as success, and only then is the
                                    // parameter added to pluginParameters.
                                    if (result is not Microsoft.AspNetCore.Http.HttpResults.Ok)
                                    {
                                        _Logger.AddLog("update device type parameter returned an error.", Core.LoggingLevel.Error);
                                    }
                                    else
                                    {
                                        pluginParameters.Add(parameter);
                                    }
                                }
                            }
                        }
                        else
                        {
                            _Logger.AddLog("get device type parameter returned an error.", Core.LoggingLevel.Error);
                        }
                    }
                }
            }
            else
            {
                _Logger.AddLog("get device type returned an error", Core.LoggingLevel.Error);
            }
            #endregion

            #region PlateRecognition
            // pluginParameters is created non-null above, so in practice only types decides
            // whether devices are started.
            if (types != null && pluginParameters != null)
            {
                // For devices fetched with a last argument of 1, plate recognition starts with the
                // device ID and the value of its first parameter. Devices without parameters are
                // skipped.
                new DeviceController(_Logger).GetDevices(out List<Device> devices, null, null, null, 1);
                if (devices != null)
                {
                    foreach (var device in devices)
                    {
                        if (device.Parameters != null && device.Parameters.Count > 0)
                        {
                            _PlateRecognition.Start(device.ID, device.Parameters[0].ParameterValue);
                        }
                    }
                }

                #region OpenCardReader

                // TryGetValue leaves cardReaderPlugins null when no ICardReaderPlugIn plug-in is loaded,
                // and the block below is then skipped.
                Global.PlugInManager.PlugIns.TryGetValue(typeof(ICardReaderPlugIn), out var cardReaderPlugins);

                new DeviceController(_Logger).GetDevices(out List<Device> cardReaderDevices, null, null, null, 2);
                if (cardReaderDevices != null && cardReaderDevices.Count > 0 && cardReaderPlugins != null)
                {
                    foreach (var item in cardReaderPlugins)
                    {
                        {
                            // Each card reader plug-in is matched to its device type by plug-in
                            // key.
                            var type = types.First(n => n.PluginKey == item.Key);

                            if (item.Value != null)
                            {
                                var plugin = (ICardReaderPlugIn)item.Value;
                                // Data read by the plug-in comes back through
                                // DeviceBackgroundService_ReceiveData and then into Process.
                                plugin.ReceiveData += DeviceBackgroundService_ReceiveData;

                                // Only synced parameters of this plug-in's device type are used.
                                var typePluginParameters = pluginParameters.Where(k => k.DeviceTypeID == type.ID).ToList();

                                foreach (var device in cardReaderDevices.Where(n => n.TypeID == type.ID && !n.IsLocal))
                                {
                                    // Each serial setting is the device's value for the parameter
                                    // ID that the synced parameter with that key was given. It is
                                    // null when the device has no such value.
                                    var com = device.Parameters?.FirstOrDefault(n => n.ParameterID == typePluginParameters.First(k => k.Key == "com").ID)?.ParameterValue;
                                    var boudrate = device.Parameters?.FirstOrDefault(n => n.ParameterID == typePluginParameters.First(k => k.Key == "baudRate").ID)?.ParameterValue;
                                    var databits = device.Parameters?.FirstOrDefault(n => n.ParameterID == typePluginParameters.First(k => k.Key == "dataBits").ID)?.ParameterValue;
                                    var stopBits = device.Parameters?.FirstOrDefault(n => n.ParameterID == typePluginParameters.First(k => k.Key == "stopBits").ID)?.ParameterValue;
                                    var partiy = device.Parameters?.FirstOrDefault(n => n.ParameterID == typePluginParameters.First(k => k.Key == "parity").ID)?.ParameterValue;

                                    // A device with no "com" value is not opened.
                                    if (com != null)
                                    {
                                        // Missing or unparsable values fall back to 9600 baud, 8
                                        // data bits, 1 stop bit and parity 0. A baud value of
                                        // "19200" is used as given, while "abc" gives 9600.
                                        var baud = int.TryParse(boudrate, out int baudR) ? baudR : 9600;
                                        var data = int.TryParse(databits, out int dataB) ? dataB : 8;
                                        var stop = byte.TryParse(stopBits, out byte stopB) ? stopB : (byte)1;
                                        var parT = byte.TryParse(partiy, out byte parityT) ? parityT : (byte)0;

                                        plugin.Open(device.ID, com, baud, data, stop, parT);
                                    }
                                }
                            }
                        }
                    }
                }

                #endregion
            }
            #endregion

            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns at once, so plate recognition and the opened card readers are left running here.
        /// </summary>
        public override Task StopAsync(CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Wraps the plate text, its items, its type cast to byte, the device ID and the image into
        /// a PlateInfo, with no card data. Process then fills in the parking and door.
        /// </summary>
        void PlateRecognition_PlateEventHandler(object sender, PlateEventArg e)
        {
            Process(new PlateInfo(e.Plate,
                                  e.Items,
                                  (byte)e.Type,
                                  null,
                                  e.DeviceID,
                                  0,
                                  0,
                                  e.Image
                                  ));
        }

        /// <summary>
        /// Item1 is the device ID and Item2 the string read from the card. The plate fields stay
        /// null, so Process skips the socket push for this input.
        /// </summary>
        void DeviceBackgroundService_ReceiveData(object? sender, Tuple<long, string> e)
        {
            Process(new PlateInfo(null,
                                  null,
                                  null,
                                  e.Item2,
                                  e.Item1,
                                  0,
                                  0,
                                  null
                                  ));
        }

        /// <summary>
        /// Needs a null result from the "GetParkingByDevice" query and a non-null row. Otherwise
        /// the read is dropped without a log here.
        /// </summary>
        void Process(PlateInfo plate)
        {
            var result = SqlWrapper.ExecuteReaderSingleRow<DeviceParkingDoor>(new Dictionary { { "DeviceID", plate.DeviceID } }, _Logger, out DeviceParkingDoor deviceInfo, "GetParkingByDevice");
            if (result == null && deviceInfo != null)
            {
                // DoorID must be set before the socket push, because SocketListener sends only to
                // users registered for that door.
                plate = plate with { ParkingID = deviceInfo.ParkingID, DoorID = deviceInfo.DoorID };

                _DeviceController.GetDevices(out List<Device> devices, deviceID: plate.DeviceID);

                if (plate.CarPlate != null)  //only send to clients not card no
                {
                    // The send is not awaited, so the calculation below can run while the socket
                    // messages are still being written.
                    SocketListener.SendAsync(plate);
                }

                var device = devices?.FirstOrDefault();
                if (device != null)
                {
                    // Only devices not marked IsLocal are calculated here. When the device lookup
                    // returns nothing, no calculation is run.
                    if (!device.IsLocal)
                    {
                        _ServiceController.Calculate(plate);
                    }
                }
            }
        }
    }
}
