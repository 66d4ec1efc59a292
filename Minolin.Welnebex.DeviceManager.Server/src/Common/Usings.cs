// 025 calls these parts of 027 (its sibling push server) as 027 has them: settings, database helper, log entities.
global using ApplicationSettings = Minolin.ZK.DeviceManager.Server.Common.ApplicationSettings;
global using Utility = Minolin.ZK.DeviceManager.Server.Common.Utility;
global using AttendanceData = Minolin.ZK.DeviceManager.Server.Service.AttendanceData;
global using AttendanceLog = Minolin.ZK.DeviceManager.Server.Common.Ipc.AttendanceLog;
global using BaseResult = Minolin.ZK.DeviceManager.Server.Common.Ipc.BaseResult;
global using DeviceDateTimeResult = Minolin.ZK.DeviceManager.Server.Common.Ipc.DeviceDateTimeResult;
global using InOutMode = Minolin.ZK.DeviceManager.Server.Common.Ipc.InOutMode;
global using OperationResult = Minolin.ZK.DeviceManager.Server.Common.Ipc.OperationResult;
global using TrafficResult = Minolin.ZK.DeviceManager.Server.Common.Ipc.TrafficResult;
