using Minolin.ParkingManagement.Definition;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

using Dictionary = System.Collections.Concurrent.ConcurrentDictionary<long, System.Tuple<System.Net.WebSockets.WebSocket, System.Threading.Tasks.TaskCompletionSource<object>, System.Collections.Generic.List<long>>>;
using DictionaryDoors = System.Collections.Concurrent.ConcurrentDictionary<long, System.Tuple<System.Net.WebSockets.WebSocket, long, System.Threading.Tasks.TaskCompletionSource<object>>>;

namespace Minolin.ParkingManagement.MicroService
{
    /// <summary>
    /// Holds operator sockets keyed by user and web-view sockets keyed by door. A new registration
    /// under the same key replaces the old entry.
    /// </summary>
    public static class SocketListener
    {
        static Dictionary _Sockets = new Dictionary();
        static DictionaryDoors _WebViewSockets = new DictionaryDoors();

        public static async void AddSocketAsync(WebSocket webSocket, long userID, List<long> doorIDs)
        {
            var socketFinishedTcs = new TaskCompletionSource<object>();

            if (!_Sockets.TryAdd(userID, Tuple.Create(webSocket, socketFinishedTcs, doorIDs)))
            {
                _Sockets.TryRemove(userID, out _);
                _Sockets.TryAdd(userID, Tuple.Create(webSocket, socketFinishedTcs, doorIDs));
            }
            // Nothing in this class completes this task, so the call stays pending while the entry
            // is registered.
            await socketFinishedTcs.Task;
        }

        public static async Task SendAsync(PlateInfo info)
        {
            // A user receives the read only if its DoorID is among the door IDs given at
            // registration. Sends run one after another. An operator that has gone leaves its
            // socket closed: that entry is dropped instead of sent to.
            var list = (_Sockets.Where(n => n.Value.Item3.Any(a => a == info.DoorID)));
            foreach (var item in list)
            {
                if (item.Value.Item1.State != WebSocketState.Open)
                    _Sockets.TryRemove(item);
                else
                    await item.Value.Item1.SendAsync(
                        Encoding.UTF8.GetBytes(JsonSerializer.Serialize(info)),
                        WebSocketMessageType.Text,
                        endOfMessage: true,
                        CancellationToken.None);
            }
        }

        public static async void AddWebViewSocketAsync(WebSocket webSocket, long parkingID, long doorID)
        {
            var socketFinishedTcs = new TaskCompletionSource<object>();
            if (!_WebViewSockets.TryAdd(doorID, Tuple.Create(webSocket, parkingID, socketFinishedTcs)))
            {
                _WebViewSockets.TryRemove(doorID, out _);
                _WebViewSockets.TryAdd(doorID, Tuple.Create(webSocket, parkingID, socketFinishedTcs));
            }
            await socketFinishedTcs.Task; // to remain attached to request for middleware 
        }

        public static async Task SendWebViewAsync(long doorID, WebViewInfo info)
        {
            // FirstOrDefault yields key 0 when nothing matches, so door ID 0 is treated as having
            // no socket. A display that has gone leaves its socket closed: that entry is dropped
            // instead of sent to.
            var socket = _WebViewSockets.FirstOrDefault(n => n.Key == doorID);
            if (socket.Key != 0 && socket.Value != null && socket.Value.Item1.State != WebSocketState.Open)
                _WebViewSockets.TryRemove(socket);
            else if (socket.Key != 0 && socket.Value != null)
                await socket.Value.Item1.SendAsync(
                    Encoding.UTF8.GetBytes(JsonSerializer.Serialize(info)),
                    WebSocketMessageType.Text,
                    endOfMessage: true,
                    CancellationToken.None);
        }
    }
}
