/*
 * Wraps the IMinolinActivationService contract in a WCF client over BasicHttpBinding at an address
 * the caller supplies. It offers three operations: an activation code for a serial, a registry
 * entry built from two serials and an abilities length, and a second serial derived from the
 * first. Each operation comes as a blocking call, a Begin/End pair and an event-based Async
 * method, and all three forward to Channel. The Async form hands InvokeAsync a begin delegate that
 * reads inputs from an object array and an end delegate that packs the outputs, which the nested
 * event-args classes unpack by index.
 */
namespace Minolin.Form.Activation.Socket
{
    using System;
    using System.ServiceModel;
    using Solmevel.ServiceModel;
    using Minolin.Client.Definition;

    public class MinolinActivationService : WcfClientBase<IMinolinActivationService, BasicHttpBinding>, IMinolinActivationService
    {
        /// <summary>
        /// The address is used exactly as given; unlike MinolinActivationClient, this class does no
        /// configuration lookup and has no fallback.
        /// </summary>
        public MinolinActivationService(string address)
            : base(address)
        {

        }

        /// <summary>
        /// Passed to InvokeAsync by GetActivationCodeAsync; its arguments expose the Result and the
        /// code.
        /// </summary>
        public event EventHandler<GetActivationCodeCompletedEventArgs> GetActivationCodeCompleted;

        public Result GetActivationCode(string serial, out string code)
        {
            return Channel.GetActivationCode(serial, out code);
        }

        public void GetActivationCodeAsync(string serial, object userState)
        {
            // The trailing argument, serial, is read back as args[0] in the begin delegate, so
            // these two positions must stay in step.
            InvokeAsync<GetActivationCodeCompletedEventArgs>(
                (args, callback, state) => Channel.BeginGetActivationCode((string)args[0], callback, state),
                (aResult) => {
                    string out_serial;
                    // out_serial receives the activation code and goes second in the array,
                    // because GetActivationCodeCompletedEventArgs.SetValues reads index 0 as
                    // Result and index 1 as Code.
                    var result = Channel.EndGetActivationCode(out out_serial, aResult);
                    return new object[] { result, out_serial };
                },
                GetActivationCodeCompleted,
                userState,
                serial);
        }

        /// <summary>
        /// Each Begin call must be matched by an End call with the returned IAsyncResult to collect
        /// the Result.
        /// </summary>
        public IAsyncResult BeginGetActivationCode(string serial, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetActivationCode(serial, callback, asyncState);
        }

        public Result EndGetActivationCode(out string code, IAsyncResult result)
        {
            return Channel.EndGetActivationCode(out code, result);
        }

        public event EventHandler<CreateRegistryCompletedEventArgs> CreateRegistryCompleted;

        public Result CreateRegistry(string serialNoOne, string serialNoThree, byte abilitiesLength)
        {
            return Channel.CreateRegistry(serialNoOne, serialNoThree,abilitiesLength);
        }

        public void CreateRegistryAsync(string serialNoOne, string serialNoThree, byte abilitiesLength, object userState)
        {
            InvokeAsync<CreateRegistryCompletedEventArgs>(
                (args, callback, state) => Channel.BeginCreateRegistry((string)args[0], (string)args[1],(byte)args[2], callback, state),
                (aResult) =>
                {
                    // CreateRegistry has no out value, so the array holds only the Result, which
                    // CreateRegistryCompletedEventArgs reads at index 0.
                    var result = Channel.EndCreateRegistry(aResult);

                    return new object[] { result };
                },
                CreateRegistryCompleted,
                userState,
                serialNoOne, serialNoThree,abilitiesLength );
        }

        public IAsyncResult BeginCreateRegistry(string serialNoOne, string serialNoThree, byte abilitiesLength, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginCreateRegistry(serialNoOne, serialNoThree,abilitiesLength, callback, asyncState);
        }

        public Result EndCreateRegistry(IAsyncResult result)
        {
            return Channel.EndCreateRegistry(result);
        }

        public event EventHandler<GetSerialNoTwoCompletedEventArgs> GetSerialNoTwoCompleted;

        public Result GetSerialNoTwo(string serialOne, out string serialTwo)
        {
            return Channel.GetSerialNoTwo(serialOne, out serialTwo);
        }

        public void GetSerialNoTwoAsync(string serialOne, object userState)
        {
            InvokeAsync<GetSerialNoTwoCompletedEventArgs>(
                (args, callback, state) => Channel.BeginGetSerialNoTwo((string)args[0], callback, state),
                (aResult) =>
                {
                    string out_serial;
                    // As with the activation code, index 1 holds the out value, which is read here
                    // as SerialTwo.
                    var result = Channel.EndGetSerialNoTwo(out out_serial, aResult);
                    return new object[] { result, out_serial };
                },
                GetSerialNoTwoCompleted,
                userState,
                serialOne);
        }

        public IAsyncResult BeginGetSerialNoTwo(string serialOne, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetSerialNoTwo(serialOne, callback, asyncState);
        }

        public Result EndGetSerialNoTwo(out string serialTwo, IAsyncResult result)
        {
            return Channel.EndGetSerialNoTwo(out serialTwo, result);
        }

        #region Completed Event Args

        /// <summary>
        /// Turns the results array from the end delegate into typed properties, with Result at
        /// index 0 and Code at index 1, so the end delegate must keep that order.
        /// </summary>
        public class GetActivationCodeCompletedEventArgs : OperationCompletedEventArgs
        {
            public string Code { get; private set; }
            public Result Result { get; private set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                Code = (string)results[1];
            }
        }

        public class CreateRegistryCompletedEventArgs : OperationCompletedEventArgs
        {
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
            }
        }

        /// <summary>
        /// Uses the same layout as GetActivationCodeCompletedEventArgs, with the out value at index
        /// 1 exposed as SerialTwo.
        /// </summary>
        public class GetSerialNoTwoCompletedEventArgs : OperationCompletedEventArgs
        {
            public string SerialTwo { get; private set; }
            public Result Result { get; set; }

            protected override void SetValues(object[] results)
            {
                Result = (Result)results[0];
                SerialTwo = (string)results[1];
            }
        }

        #endregion
    }
}
