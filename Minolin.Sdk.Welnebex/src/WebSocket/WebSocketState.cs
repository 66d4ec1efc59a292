/*
 * Reads and writes WebSocket version 13 frames over a connected Socket. WebSocket.ReceiveAsync
 * pulls up to 2024 bytes per read and has WebSocketMeassageHeader parse each frame header.
 * DecodingVersion13 unmasks the payload and AppendPart gathers the chunks until the frame's length
 * is reached, and pings are answered along the way. SendAsync wraps a payload with
 * EncodingVersion13 as one unmasked text frame. The header of the frame in progress and any bytes
 * read past its end stay in fields between reads and between calls, so receives must not overlap.
 * Every Begin/End socket call is awaited through CTask, which turns the callback into an awaitable
 * and resumes on the captured SynchronizationContext when there is one.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Net.Sockets;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace Minolin.Sdk.Welnebex.WebSocket
{
    /// <summary>
    /// Holds one socket's framing state. Only version 13 is handled: any other version makes
    /// SendAsync throw at once, and makes ReceiveAsync throw after its first read.
    /// </summary>
    internal class WebSocket
    {

        /// <summary>
        /// Number of bytes asked for on each socket read, and the size the receive buffer is
        /// restored to when a pass left it shorter.
        /// </summary>
        private const int BUFFER_LENGHT = 2024;
        private Socket _Socket;
        private byte _Version;
        /// <summary>
        /// Header of the frame being assembled. It is null between frames, and DecodingVersion13
        /// sets it again from the first chunk of the next frame.
        /// </summary>
        private WebSocketMeassageHeader _MeassageHeader;
        /// <summary>
        /// Bytes read past the end of the current frame. The next loop pass, even in a later
        /// ReceiveAsync call, starts from them instead of reading the socket.
        /// </summary>
        private byte[] _OtherMessageData;
        public WebSocket(Socket socket, String key, byte version)
        {
            Key = key;
            _Socket = socket;
            _Version = version;
            State = WebSocketState.Open;
            _MeassageHeader = null;
        }


        /// <summary>
        /// دریافت پیغام
        /// </summary>
        /// <returns></returns>
        public async Task<byte[]> ReceiveAsync()
        {
            OnLogSystem?.Invoke("ReceiveAsync start", SystemLogType.Info);

            byte[] result = null;
            var Buffer = new byte[BUFFER_LENGHT];

            do
            {
                // Earlier passes may replace Buffer with a shorter split array. A shorter one is
                // swapped for a fresh full-size buffer before the next read, while a longer joined
                // array is kept.
                if (Buffer.Length < BUFFER_LENGHT)
                {
                    Buffer = new byte[BUFFER_LENGHT];
                }

                int Size = 0;
                //set buffer here
                if (_OtherMessageData == null)
                {
                    OnLogSystem?.Invoke("ReceiveAsync Internal ReceiveAsync start", SystemLogType.Info);

                    // CTask wraps the EndReceive call so the Begin/End pair can be awaited. The
                    // socket travels as the async state, and the awaited value is the byte count
                    // EndReceive reports.
                    CTask<int> cTaskReseve = new CTask<int>((n) =>
                    {
                        OnLogSystem?.Invoke("ReceiveAsync Internal ReceiveAsync resturn", SystemLogType.Info);
                        return (n.AsyncState as Socket).EndReceive(n);
                    });
                    //Buffer
                    _Socket.BeginReceive(Buffer,
                        0, BUFFER_LENGHT, SocketFlags.None, cTaskReseve.AsyncCallback, _Socket);
                    Size = await cTaskReseve;
                    // zero bytes: the peer closed the connection
                    if (Size == 0)
                    {
                        State = WebSocketState.Close;
                        return null;
                    }
                }
                else
                {
                    OnLogSystem?.Invoke("OtherMessageData Join", SystemLogType.Info);
                    // Leftover bytes that hold a whole header are decoded as they are, with no
                    // socket read. A partial header is first topped up with another read, so the
                    // header parser sees all of it.
                    if (WebSocketMeassageHeader.IsCompleteHeader(_OtherMessageData))
                    {

                        Array.Copy(_OtherMessageData, 0, Buffer,
                            0, _OtherMessageData.Length);
                        Size = _OtherMessageData.Length;
                    }
                    else
                    {
                        CTask<int> cTaskReseve = new CTask<int>((n) =>
                        {
                            return (n.AsyncState as Socket).EndReceive(n);
                        });
                        //Buffer
                        _Socket.BeginReceive(Buffer,
                            0, BUFFER_LENGHT, SocketFlags.None, cTaskReseve.AsyncCallback, _Socket);
                        Size = await cTaskReseve;
                        if (Size == 0)
                        {
                            State = WebSocketState.Close;
                            return null;
                        }
                        // The leftover goes first and the new bytes after it. Example: 3 leftover
                        // bytes plus a 20-byte read give a 23-byte array, and Size becomes 23.
                        byte[] bufferJoin = new byte[Size + _OtherMessageData.Length];
                        Array.Copy(_OtherMessageData, 0, bufferJoin,
                            0, _OtherMessageData.Length);
                        Array.Copy(Buffer, 0, bufferJoin,
                           _OtherMessageData.Length, Size);
                        Size = bufferJoin.Length;
                        Buffer = bufferJoin;
                    }
                    // The leftover is consumed on both paths, so the next pass reads the socket
                    // unless this pass stores new leftover bytes.
                    _OtherMessageData = null;
                }

                switch (_Version)
                {
                    case 13:
                        // A non-null header means this read continues a frame already started, and
                        // any bytes beyond what that frame still needs belong to the next frame.
                        if (_MeassageHeader != null)
                        {
                            if (_MeassageHeader.ReceiveLengthLeft < (ulong)Size)
                            {
                                OnLogSystem?.Invoke("Data Receive Splite", SystemLogType.Info);

                                // Example: with 56 bytes left in the frame and an 80-byte read,
                                // the first 56 stay in Buffer and the last 24 become
                                // _OtherMessageData.
                                byte[] bufferSplite = new byte[_MeassageHeader.ReceiveLengthLeft];
                                _OtherMessageData = new byte[Size - (int)_MeassageHeader.ReceiveLengthLeft];
                                Array.Copy(Buffer, (int)_MeassageHeader.ReceiveLengthLeft, _OtherMessageData,
                                    0, Size - (int)_MeassageHeader.ReceiveLengthLeft);
                                Array.Copy(Buffer, bufferSplite,
                                   (int)_MeassageHeader.ReceiveLengthLeft);
                                Buffer = bufferSplite;
                                Size = bufferSplite.Length;
                            }
                        }
                        // Decoding sets _MeassageHeader on a frame's first chunk, so the OpCode
                        // checks below find a header. The part is null when the header declares no
                        // payload.
                        var part = DecodingVersion13(Buffer, (ulong)Size);
                        if (_MeassageHeader.OpCode == WebSocketDataType.Binary
                                || _MeassageHeader.OpCode == WebSocketDataType.Text)
                        {
                            // ReceiveLengthLeft includes header bytes. It reaches zero once
                            // ReceiveLength, which the masked decoding path advances by header
                            // plus payload bytes, equals TotalLength.
                            if (_MeassageHeader.ReceiveLengthLeft == 0)
                            {

                                if (result == null)
                                {
                                    //second part Finals
                                    if (_MeassageHeader.TotalLength < (ulong)Size)
                                    {
                                        // The whole frame fit in one read, so bytes past
                                        // TotalLength start the next frame and are kept. Example:
                                        // a 6-byte header, a 10-byte payload and a 40-byte read
                                        // leave 24 bytes.
                                        _OtherMessageData = new byte[Size - (int)_MeassageHeader.TotalLength];
                                        Array.Copy(Buffer, (int)_MeassageHeader.TotalLength, _OtherMessageData,
                                            0, _OtherMessageData.Length);
                                    }
                                    result = part;
                                }
                                else
                                {
                                    // The offset is the payload already stored: ReceiveLength
                                    // minus this chunk and the header. Example: header 6 and
                                    // ReceiveLength 106 after a 56-byte chunk give 106 - 62 = 44.
                                    result = AppendPart(result, part,
                                        (int)_MeassageHeader.ReceiveLength - (Size + _MeassageHeader.HeaderLength), _MeassageHeader.PayloadLength);
                                }
                                // The header is cleared before returning so the next call parses a
                                // fresh frame. Any leftover bytes stay in _OtherMessageData for
                                // that call.
                                OnLogSystem?.Invoke("ReceiveAsync return", SystemLogType.Info);

                                //***************************reset
                                _MeassageHeader = null;
                                //***************************

                                return result;
                            }
                            // The frame is not finished, so the chunk is stored and the loop reads
                            // again. The first chunk goes at offset 0 into an empty array that
                            // AppendPart grows.
                            if (result == null)
                            {
                                result = AppendPart(new byte[0], part,
                                       0, _MeassageHeader.PayloadLength);
                            }
                            else
                            {
                                result = AppendPart(result, part,
                                       (int)_MeassageHeader.ReceiveLength - (Size + _MeassageHeader.HeaderLength), _MeassageHeader.PayloadLength);
                            }
                        }
                        else if (_MeassageHeader.OpCode == WebSocketDataType.Ping)
                        {
                            // After a short delay the ping header is dropped and a pong frame with
                            // no payload is sent. The loop then goes on waiting for a data frame.
                            await Task.Delay(10);

                            _MeassageHeader = null;
                            // The default header carries FIN and a text opcode. Setting OpCode
                            // swaps only the low four bits, giving 0x8A, and the implicit byte[]
                            // conversion yields those two bytes for BeginSend.
                            WebSocketMeassageHeader sendHeader = new WebSocketMeassageHeader();
                            sendHeader.OpCode = WebSocketDataType.Pong;
                            OnLogSystem?.Invoke("ReceiveAsync Internal SendAsync start", SystemLogType.Info);
                            CTask<int> cTaskSend = new CTask<int>((n) =>
                            {
                                OnLogSystem?.Invoke("ReceiveAsync Internal SendAsync Return", SystemLogType.Info);
                                return (n.AsyncState as Socket).EndSend(n);
                            });
                            //Buffer
                            _Socket.BeginSend(sendHeader, 0, 2, SocketFlags.None, cTaskSend.AsyncCallback, _Socket);
                            await cTaskSend;
                        }
                        else
                        {
                            // Any other opcode, continuation and close included, ends the receive
                            // with an exception.
                            throw new Exception(string.Format("the _MeassageHeader OpCode {0} of websoket Not Implemant", _MeassageHeader.OpCode));
                        }

                        break;
                    default:
                        throw new Exception(string.Format("the version {0} of websoket Not suport", _Version));
                }

            } while (State == WebSocketState.Open);
            // Reached only when the loop test fails, that is when Close set the state while this
            // call was running.
            return null;

        }


        /// <summary>
        /// ارسال پیغام
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task SendAsync(byte[] data)
        {
            OnLogSystem?.Invoke("SendAsync Start", SystemLogType.Info);
            switch (_Version)
            {
                case 13:
                    // Every payload goes out as a single final, unmasked text frame, whatever its
                    // content.
                    data = EncodingVersion13(data, true, true, false);
                    break;
                default:
                    throw new Exception(string.Format("the version {0} of websoket Not suport", _Version));
            }
            OnLogSystem?.Invoke("SendAsync Internal SendAsync Start", SystemLogType.Info);
            CTask<int> cTaskSend = new CTask<int>((n) =>
            {
                OnLogSystem?.Invoke("SendAsync Internal SendAsync Return", SystemLogType.Info);
                return (n.AsyncState as Socket).EndSend(n);
            });
            // The encoded frame is passed to a single BeginSend, and the method finishes when
            // EndSend returns.
            _Socket.BeginSend(data, 0, data.Length, SocketFlags.None, cTaskSend.AsyncCallback, _Socket);
            await cTaskSend;
            OnLogSystem?.Invoke("SendAsync Return", SystemLogType.Info);
        }

        /// <summary>
        /// بستن وب سوکت؛ دریافت در انتظار با صفر بایت تمام می شود
        /// </summary>
        public void Close()
        {
            // The state changes first, so a ReceiveAsync loop that is between reads stops at its
            // loop test. Shutdown errors are swallowed, so Close also works on a socket that is
            // already shut down or disposed.
            State = WebSocketState.Close;
            try { _Socket.Shutdown(SocketShutdown.Both); }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        //event
        public event SystemLog OnLogSystem;

        //decoding
        #region Decoding
        /// <summary>
        /// دکود کردن بسته دریافتی
        /// </summary>
        /// <param name="dataBuffer"></param>
        /// <returns></returns>
        private byte[] DecodingVersion13(byte[] dataBuffer, ulong size)
        {
            // First chunk of a frame: the implicit conversion parses the header from the start of
            // the buffer, so the buffer must already hold the whole header.
            if (_MeassageHeader == null)
            {
                _MeassageHeader = dataBuffer;
                if (_MeassageHeader.PayloadLength != 0)
                {
                    if (_MeassageHeader.IsMask)
                    {
                        size = Math.Min(size, _MeassageHeader.TotalLength); //a following frame in the same read is left for the next call
                        var data = new byte[size - _MeassageHeader.HeaderLength]; //create a buffer
                        // ReceiveLength counts header and payload bytes. Example: after a 50-byte
                        // first chunk with a 6-byte header it is 50, and 44 payload bytes come
                        // out.
                        _MeassageHeader.ReceiveLength += size;
                        //ByteOption
                        for (uint i = 0; i < data.Length; i++)
                        {

                            // Payload byte i is XORed with mask byte i mod 4, which undoes the
                            // sender's masking.
                            data[i] = (byte)(dataBuffer[i + _MeassageHeader.HeaderLength] ^ _MeassageHeader.Mask[i % 4]);
                        }
                        return data;
                    }
                    else
                    {
                        // The unmasked branch copies everything after the header up to size and
                        // leaves ReceiveLength unchanged.
                        byte[] buffer = new byte[size - _MeassageHeader.HeaderLength];
                        Array.Copy(dataBuffer, _MeassageHeader.HeaderLength, buffer
                            ,0, buffer.Length);
                        return buffer;
                    }
                }
            }
            else
            {
                if (_MeassageHeader.IsMask)
                {
                    byte[] data = null;
                    if (_MeassageHeader.ReceiveLengthLeft < size)
                    {
                        // The chunk is capped at what the frame still lacks. ReceiveAsync already
                        // cuts longer reads, so data normally matches size.
                        data = new byte[_MeassageHeader.ReceiveLengthLeft];
                    }
                    else
                    {
                        data = new byte[size];
                    }
                    var messageLength = _MeassageHeader.TotalLength;//length message
                    // The mask position continues where the previous chunk stopped. Example:
                    // ReceiveLength 50 with a 6-byte header means 44 payload bytes are done, so
                    // this chunk starts at mask byte 44 mod 4 = 0; at 47 it would start at byte 1.
                    var mascIndex = (_MeassageHeader.ReceiveLength - _MeassageHeader.HeaderLength) % 4;
                    _MeassageHeader.ReceiveLength += size;
                    //ByteOption
                    for (ulong i = 0; i < messageLength && i < size; i++)
                    {

                        data[i] = (byte)(dataBuffer[i] ^ _MeassageHeader.Mask[(i + mascIndex) % 4]);
                    }
                    return data;
                }
                else
                {
                    // Copies exactly the bytes the frame still lacks, so dataBuffer must hold at
                    // least that many. ReceiveLength is left as it is.
                    var buffer = new byte[_MeassageHeader.ReceiveLengthLeft];
                    Array.Copy(dataBuffer, buffer,
                             (int)_MeassageHeader.ReceiveLengthLeft);
                    return buffer;
                }
            }
            // Reached for a first chunk whose header declares a zero-length payload, such as an
            // empty ping, and the caller then gets null as the part.
            return null;
        }

        /// <summary>
        /// افزودن بخش دریافتی به پیغام با رشد تدریجی بافر
        /// </summary>
        private static byte[] AppendPart(byte[] result, byte[] part, int offset, ulong payloadLength)
        {
            // Growth doubles the array, but never past the declared payload length unless the copy
            // itself needs more. Example: 60 bytes stored, a 30-byte part at offset 60 and payload
            // 100 need 90; doubling gives 120, which is over 100, so the array becomes 100.
            long required = (long)offset + part.Length;
            if (result.Length < required)
            {
                ulong capacity = Math.Max((ulong)required, (ulong)result.Length * 2);
                if (capacity > payloadLength)
                {
                    capacity = Math.Max((ulong)required, payloadLength);
                }
                // checked makes a capacity above int.MaxValue throw OverflowException instead of
                // wrapping to a negative size.
                Array.Resize(ref result, checked((int)capacity));
            }
            // Chunks are copied at their payload offset, so the array may be longer than the bytes
            // written so far until the last chunk arrives.
            Array.Copy(part, 0, result, offset, part.Length);
            return result;
        }
        #endregion

        #region Encoding
        /// <summary>
        /// کدینگ پیغام ارسالی
        /// </summary>
        /// <param name="data"></param>
        /// <param name="IsText"></param>
        /// <param name="finalPart">قسمت اخر</param>
        /// <returns></returns>
        private byte[] EncodingVersion13(byte[] data, bool IsText, bool finalPart, bool IsMask)
        {
            byte Op1 = 0b00000000;
            byte Op2 = 0b00000000;
            byte[] length = null;
            // First byte: FIN in the top bit, and opcode 1 for text or 2 for binary in the low
            // bits.
            if (finalPart) Op1 = 0b10000000;
            if (IsText) Op1 |= 0b00000001;
            else Op1 |= 0b00000010;
            var mask = new byte[4];

            if (IsMask)
            {
                // Mask bytes are drawn only when IsMask is true, and SendAsync always passes
                // false.
                var rand = new Random();
                for (ushort i = 0; i < 4; i++)
                {
                    mask[i] = (byte)rand.Next(0, 255);
                }
            }
            // Payloads over 32767 bytes get length code 127 and an 8-byte length. Those from 128
            // to 32767 bytes get code 126 and a 2-byte length, and smaller ones carry the length
            // in the second byte itself.
            if (data.Length > UInt16.MaxValue / 2)
            {
                Op2 = (byte)((IsMask ? 0b10000000 : 0b00000000) | 0b01111111);
                length = BitConverter.GetBytes((Int64)data.Length);
            }
            else if (data.Length > 127)
            {
                Op2 = (byte)((IsMask ? 0b10000000 : 0b00000000) | 0b01111110);
                length = BitConverter.GetBytes((UInt16)data.Length);
            }
            else
            {
                Op2 = (byte)((IsMask ? 0b10000000 : 0b00000000) | data.Length);
            }

            // Frame size is the payload plus two header bytes, the extended length bytes, and four
            // mask bytes when masked.
            byte[] result
                = new byte[data.Length + 2 + (length != null ? length.Length : 0) + (IsMask ? 4 : 0)];
            result[0] = Op1;
            result[1] = Op2;
            if (length != null)
            {
                for (int i = 0; i < (length.Length); i++)
                {
                    // Writing length[i] to index length.Length + 1 - i reverses BitConverter's
                    // order into network order on little-endian hosts. Example: 300 gives {0x2C,
                    // 0x01}, stored as result[2]=0x01 and result[3]=0x2C.
                    result[length.Length + 1 - i] = length[i];
                }
            }
            if (IsMask)
            {
                var iStart = ((length != null ? length.Length : 0) + 6);
                for (int i = 2; i < iStart; i++)
                {
                    result[i] = mask[i - 2];
                }
                for (int i = iStart; i < (data.Length + iStart); i++)
                {
                    result[i] = (byte)(data[i - iStart] ^ mask[i % 4]);
                }
            }
            else
            {
                // The unmasked payload starts right after the length bytes, at offset 2, 4 or 10.
                var iStart = (length != null ? length.Length : 0) + 2;
                for (int i = 0; i < data.Length; i++)
                {
                    result[i + iStart] = data[i];
                }
            }
            return result;
        }
        #endregion

        #region Public
        /// <summary>
        /// کلید رمز وب سوکت
        /// </summary>
        public String Key { get; }
        /// <summary>
        /// وضعیت وب سوکت
        /// </summary>
        public WebSocketState State { get; private set; }
        #endregion
    }

    /// <summary>
    /// Holds the two fixed header bytes plus the extended length and mask of one frame. It converts
    /// both ways with byte arrays and tracks how much of the frame has been read.
    /// </summary>
    internal class WebSocketMeassageHeader
    {
        /// <summary>
        /// این بیت همیشه 1 می باشد برای بر خورد با پیام هایی که فراگمن میشن
        /// </summary>
        public bool FinalFragment
        {
            // Reads and writes the top bit of the first header byte.
            get
            {
                //bytes And
                return (_One & 0b10000000) == 0b10000000;
            }
            set
            {
                if (value)
                    _One |= 0b10000000;
                else
                    _One &= 0b01111111;
            }
        }
        /// <summary>
        /// رزرو میباشد
        /// </summary>
        public bool RSV1
        {
            // RSV1 maps to bit 0x10, RSV2 to 0x20 and RSV3 to 0x40 of the first byte.
            get
            {
                //bytes And
                return (_One & 0b00010000) == 0b00010000;
            }
            set
            {
                if (value)
                    _One |= 0b00010000;
                else
                    _One &= 0b11101111;
            }
        }
        /// <summary>
        /// رزرو میباشد
        /// </summary>
        public bool RSV2
        {
            get
            {
                //bytes And
                return (_One & 0b00100000) == 0b00100000;
            }
            set
            {
                if (value)
                    _One |= 0b00100000;
                else
                    _One &= 0b11011111;
            }
        }
        /// <summary>
        /// رزرو میباشد
        /// </summary>
        public bool RSV3
        {
            get
            {
                //bytes And
                return (_One & 0b01000000) == 0b01000000;
            }
            set
            {
                if (value)
                    _One |= 0b01000000;
                else
                    _One &= 0b10111111;
            }
        }
        /// <summary>
        /// نوع پیام  
        /// <para>0x0 denotes a continuation frame</para>
        /// <para>0x1 denotes a text frame</para>
        /// <para>0x2 denotes a binary frame</para>
        /// <para>0x3-7 are reserved for further non-control frames</para>
        /// <para>0x8 denotes a connection close</para>
        /// <para>0x9 denotes a ping</para>
        /// <para>0xA denotes a pong</para>
        /// <para>0xB-F are reserved for further control frames</para>
        /// </summary>   
        public WebSocketDataType OpCode
        {
            set
            {
                // Only the low four bits are replaced, so FIN and the reserved bits survive an
                // opcode change.
                _One = (byte)((_One & 0b11110000) | (byte)value);
            }
            get
            {
                return (WebSocketDataType)(_One & 0b00001111);
            }
        }
        /// <summary>
        /// وجود ماسک
        /// </summary>
        public bool IsMask
        {
            get
            { //bytes And
                // The top bit of the second byte marks a masked payload. Only CreateMask and the
                // parsing paths set it.
                return (_Two & 0b10000000) == 0b10000000;
            }
        }
        /// <summary>
        /// ماسک کد شده
        /// </summary>
        public byte[] Mask
        {
            get
            {
                return _Mask;
            }
        }
        /// <summary>
        /// هدر پیام
        /// </summary>
        public byte HeaderLength
        {
            get
            {
                return _HeaderLength;
            }
        }
        /// <summary>
        /// نوع طول
        /// </summary>
        public TypeCode LenghtType
        {
            get
            {
                return _LenghtType;
            }
        }
        /// <summary>
        /// طول پیام
        /// </summary>
        public UInt64 PayloadLength
        {
            get
            {
                return _Length;
            }
            set
            {
                // The setter ORs the length code into the second byte without clearing it, so
                // those seven bits must be zero, as after construction. The header is 2, 4 or 10
                // bytes, plus 4 if the mask bit is already set. Example: 300 gives code 126 and a
                // 4-byte header, or 8 when masked.
                if (value < 127)
                {
                    _Two |= (byte)(value);
                    //Header Lenght
                    _HeaderLength = (byte)((IsMask ? 4 : 0) + 2);
                    _LenghtType = TypeCode.Byte;
                }
                else if (value < (ulong)Int16.MaxValue)
                {
                    _Two |= (byte)126;
                    //Header Lenght
                    _HeaderLength = (byte)((IsMask ? 4 : 0) + 4);
                    _LenghtType = TypeCode.UInt16;
                }
                else
                {
                    _Two |= 127;
                    //Header Lenght
                    _HeaderLength = (byte)((IsMask ? 4 : 0) + 10);
                    _LenghtType = TypeCode.UInt64;
                }
                _Length = value;
            }
        }
        /// <summary>
        /// طول کامل پیام شامل هدر
        /// </summary>
        public UInt64 TotalLength { get { return (UInt64)(_Length + this._HeaderLength); } }
        /// <summary>
        /// طول دریافت شده فقط اطلاعات
        /// </summary>
        public UInt64 ReceiveLength { get; set; }
        /// <summary>
        /// This is the unsigned difference of TotalLength and ReceiveLength, so it is only
        /// meaningful while ReceiveLength is at most TotalLength.
        /// </summary>
        public UInt64 ReceiveLengthLeft
        {
            get
            {
                return _Length + this._HeaderLength - ReceiveLength;
            }
        }
        /// <summary>
        /// The header length gains the four mask bytes only when the mask bit was clear, so a
        /// repeated call just draws a new key. Calling PayloadLength before or after this gives the
        /// same header length.
        /// </summary>
        public void CreateMask()
        {
            if (!IsMask)
            {
                _HeaderLength = (byte)(_HeaderLength + 4);
            }
            _Two |= 0b10000000;
            // One static Random serves every header and is created on first use.
            if (_random == null)
            {
                _random = new Random();
            }
            _Mask = new byte[4];
            for (ushort i = 0; i < 4; i++)
            {
                _Mask[i] = (byte)_random.Next(0, 255);
            }
        }

        /// <summary>
        /// Writes the header as it goes on the wire: the two fixed bytes, the extended length high
        /// byte first, then the mask. The array length is HeaderLength, so HeaderLength and the
        /// mask bit must agree.
        /// </summary>
        public static implicit operator Byte[](WebSocketMeassageHeader header)
        {
            Byte[] result = new byte[header.HeaderLength];
            var index = 0;
            result[index] = header._One;
            index++;
            result[index] = header._Two;
            index++;
            // BitConverter gives host byte order, and picking index 1 then 0, or 7 down to 0,
            // emits big-endian on little-endian hosts.
            var bitLength = BitConverter.GetBytes(header._Length);
            switch (header._LenghtType)
            {
                case TypeCode.UInt16:
                    result[index] = bitLength[1];
                    index++;
                    result[index] = bitLength[0];
                    index++;
                    break;
                case TypeCode.UInt64:
                    result[index] = bitLength[7];
                    index++;
                    result[index] = bitLength[6];
                    index++;
                    result[index] = bitLength[5];
                    index++;
                    result[index] = bitLength[4];
                    index++;
                    result[index] = bitLength[3];
                    index++;
                    result[index] = bitLength[2];
                    index++;
                    result[index] = bitLength[1];
                    index++;
                    result[index] = bitLength[0];
                    index++;
                    break;
            }
            if (header.IsMask)
            {
                result[index] = header.Mask[0];
                index++;
                result[index] = header.Mask[1];
                index++;
                result[index] = header.Mask[2];
                index++;
                result[index] = header.Mask[3];
                index++;
            }
            return result;
        }

        /// <summary>
        /// internal مقدار پیش فرض
        /// </summary>
        public WebSocketMeassageHeader()
        {
            // Defaults to FIN set with a text opcode, no mask and no payload, which makes a 2-byte
            // header.
            _One = 0b10000001; //129
            _Two = 0;
            _Mask = null;
            _HeaderLength = 2;
            _Length = 0;
            _LenghtType = TypeCode.Byte;
        }

        //static
        public static implicit operator WebSocketMeassageHeader(Byte[] header)
        {
            // Parses a header from the start of the array. The array must hold the whole header,
            // as IsCompleteHeader checks, or indexing throws IndexOutOfRangeException.
            WebSocketMeassageHeader result = new WebSocketMeassageHeader();
            result._One = header[0];
            result._Two = header[1];

            var tt = (byte)(result._Two & 0b01111111);

            if (tt == 0b01111111)
            {
                // Bytes 2 to 9 are taken in reverse so BitConverter, on a little-endian host,
                // reads the big-endian 64-bit length.
                byte[] btLenbth = new byte[] { header[9], header[8], header[7], header[6],
                            header[5], header[4], header[3], header[2]};
                result._HeaderLength = (byte)(result.IsMask ? 14 : 10);
                result._Length = BitConverter.ToUInt64(btLenbth, 0);
                result._LenghtType = TypeCode.UInt64;
            }
            else if (tt == 0b01111110)
            {
                byte[] btLenbth = new byte[] { header[3], header[2] };
                result._HeaderLength = (byte)(result.IsMask ? 8 : 4);
                result._Length = BitConverter.ToUInt16(btLenbth, 0);
                result._LenghtType = TypeCode.UInt16;
            }
            else
            {
                result._HeaderLength = (byte)(result.IsMask ? 6 : 2);
                result._Length = tt;
                result._LenghtType = TypeCode.Byte;
            }
            if (result.IsMask)
            {
                result._Mask = new byte[4];
                // The mask is always the last four header bytes, which is why HeaderLength is set
                // before it is read.
                Array.Copy(header, result._HeaderLength - 4,
                    result._Mask, 0, 4);
            }
            return result;
        }
        /// <summary>
        /// مرتب سازی اطلاعات هدر
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The mask is listed as comma-separated hex only when a mask array exists and the mask
            // bit is set.
            var maskString = string.Empty;
            var bo = true;
            if (_Mask != null && IsMask)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (bo)
                    {
                        maskString += "0x" + _Mask[i].ToString("X");
                    }
                    else
                    {
                        maskString += ",0x" + _Mask[i].ToString("X");
                    }
                    bo = false;
                }
            }
            return string.Format("FinalFragment : {0}\r\nRSV1 : {1}\r\nRSV2 : {2}\r\nRSV3 : {3}\r\nOpCode : {4}\r\nIsMask : {5}\r\n"
                    , this.FinalFragment, this.RSV1, this.RSV2, this.RSV3
                    , this.OpCode, this.IsMask) +
                string.Format("Mask : {{ {0} }}\r\nHeader Length : {1}\r\nPayload Length : {2}\r\nTotal Length : {3}"
                    , maskString, _HeaderLength, _Length, TotalLength);
        }
        /// <summary>
        /// چک کردن کل بودن هدر
        /// </summary>
        /// <param name="header"></param>
        /// <returns>کل هدر در وارد شده بارگیری شده</returns>
        public static bool IsCompleteHeader(byte[] header)
        {
            // Checks only that the array is long enough for the header its first two bytes
            // describe, mask included; payload bytes are not counted. Example: a second byte of
            // 0xFE needs 8 bytes, and 0x7E needs 4.
            WebSocketMeassageHeader head = new WebSocketMeassageHeader();
            if (header == null || header.Length == 0)
            {
                return false;
            }
            head._One = header[0];
            if (header.Length < 2)
            {
                return false;
            }
            head._Two = header[1];
            var tt = (byte)(head._Two & 0b01111111);

            if (tt == 0b01111111)
            {
                if (header.Length < 10)
                {
                    return false;
                }
                head._HeaderLength = (byte)(head.IsMask ? 14 : 10);
            }
            else if (tt == 0b01111110)
            {
                if (header.Length < 4)
                {
                    return false;
                }
                head._HeaderLength = (byte)(head.IsMask ? 8 : 4);
            }
            else
            {
                head._HeaderLength = (byte)(head.IsMask ? 6 : 2);
            }
            if (head.IsMask)
            {
                if (header.Length < head._HeaderLength)
                {
                    return false;
                }

                head._Mask = new byte[4];
                Array.Copy(header, (int)head._HeaderLength - 4,
                    head._Mask, 0, 4);
            }
            return true;
        }


        //private item
        private static Random _random;
        byte _One;
        byte _Two;
        byte[] _Mask;
        byte _HeaderLength;
        UInt64 _Length;
        TypeCode _LenghtType;
    }

    /// <summary>
    /// Turns one Begin/End socket call into an awaitable. AsyncCallback is handed to the Begin
    /// method, the End delegate runs when it fires, and the await resumes with its result. Each
    /// instance supports a single await.
    /// </summary>
    internal class CTask<T> : ITask<T>, INotifyCompletion
    {
        private AsyncCallback _AsyncCallback;
        private Func<IAsyncResult, T> _AsyncResult;
        /// <summary>
        /// Fields shared between the IO callback thread and the awaiting thread are volatile and
        /// are swapped with Interlocked.Exchange.
        /// </summary>
        private volatile bool _IsCompleted;
        private volatile Action _Completed;
        private volatile SynchronizationContext _Context;
        private T _result;
        private ExceptionDispatchInfo _exception;
        /// <summary>
        /// ایجاد تسک
        /// </summary>
        /// <param name="func">ارسال متدی که مقدار آینده را ارسال می کند</param>
        public CTask(Func<IAsyncResult, T> func)
        {
            _AsyncResult = func;
            _IsCompleted = false;
            // The callback is created once, so the same delegate is handed to the Begin method.
            _AsyncCallback = new AsyncCallback(Result);
        }

        //methode Task

        /// <summary>
        /// گرفتن دسترسی به نتیجه تسک
        /// </summary>
        /// <returns></returns>
        public T GetResult()
        {
            // Rethrows a captured End failure with its original stack trace. Otherwise it returns
            // the End result, which is default(T) before completion.
            _exception?.Throw();
            return _result;
        }
        /// <summary>
        /// ایجاد ریزاینده
        /// </summary>
        /// <returns></returns>
        public ITask<T> GetAwaiter()
        {
            return this;
        }

        /// <summary>
        /// دریافت مقدار
        /// </summary>
        /// <param name="asyncResult"></param> 
        private void Result(IAsyncResult asyncResult)
        {
            // A failed End call (e.g. the peer reset the connection) is kept for the awaiting
            // caller instead of escaping on the IO thread.
            try
            {
                // The End delegate passed to the constructor runs here, on the thread that
                // completes the IO.
                _result = _AsyncResult.Invoke(asyncResult);
            }
            catch (Exception ex)
            {
                _exception = ExceptionDispatchInfo.Capture(ex);
            }
            // Completion is published before the continuation is looked up, so OnCompleted can see
            // it and run the continuation itself.
            _IsCompleted = true;
            if (_Completed != null)
            {
                if (_Context != null)
                {
                    // Exchange takes the continuation at most once. If OnCompleted already took
                    // it, null is posted and the null-conditional invoke skips it.
                    var action = Interlocked.Exchange(ref _Completed, null);
                    _Context.Post(n =>
                    {
                        (n as Action)?.Invoke();
                    }, action);
                }
                else
                {
                    // Without a captured context, the continuation runs inline on the IO thread.
                    Interlocked.Exchange(ref _Completed, null)?.Invoke();
                }
            }
        }

        /// <summary>
        /// محوطه پایانی زمانی که دستور اصلی اجرا و مقدار تعیین شد
        /// </summary>
        public void OnCompleted(Action continuation)
        {
            if (continuation == null)
            {
                // A null continuation throws ArgumentNullException, and so does a second
                // registration, because one instance serves a single await.
                throw new ArgumentNullException("continuation action can not be null");
            }

            if (_Completed != null)
            {
                throw new ArgumentNullException("Dont Use to await");
            }
            // The current SynchronizationContext is captured so Result can post the continuation
            // back to it. If completion already happened, the continuation runs inline below
            // instead of being posted.
            Interlocked.Exchange(ref _Context
                  , SynchronizationContext.Current);
            Interlocked.Exchange(ref _Completed, continuation);
            // The callback may have ended between IsCompleted and this point; whichever side takes
            // the continuation runs it, so it is neither lost nor run twice.
            if (_IsCompleted)
                Interlocked.Exchange(ref _Completed, null)?.Invoke();

        }
        public bool IsCompleted
        {
            get
            {
                // Each check sleeps 1 ms on the calling thread before reading the flag.
                Thread.Sleep(1);
                return _IsCompleted;
            }
        }
        public AsyncCallback AsyncCallback
        {
            get
            {
                // This delegate must be passed to the Begin method, since it is the only path that
                // calls Result.
                return _AsyncCallback;
            }
        }
    }



}
