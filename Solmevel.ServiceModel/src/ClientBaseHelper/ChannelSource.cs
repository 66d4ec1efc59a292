using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Solmevel.ServiceModel.ClientBaseHelper
{
    /// <summary>
    /// Holds the channel factory and the channel of one client for one address and binding. A
    /// channel that has faulted or been closed is dropped with its factory, and new ones are
    /// created on next use.
    /// </summary>
    public sealed class ChannelSource<TChannel> where TChannel : class
    {
        readonly object prvLock = new object();
        readonly Binding prvBinding;
        readonly EndpointAddress prvAddress;
        readonly BindingOptionsClass prvOptions;
        ChannelFactory<TChannel> prvFactory;
        TChannel prvChannel;

        public ChannelSource(string address, Binding binding, BindingOptionsClass options)
        {
            prvAddress = new EndpointAddress(address);
            prvBinding = binding;
            prvOptions = options;
        }

        public TChannel Channel
        {
            get
            {
                lock (prvLock)
                {
                    if (prvChannel == null || !IsUsable((ICommunicationObject)prvChannel))
                    {
                        // The factory goes with its channel: under Mono, aborting a channel
                        // disposes the transport factory underneath.
                        Drop(prvChannel as ICommunicationObject);
                        Drop(prvFactory);
                        prvFactory = new ChannelFactory<TChannel>(prvBinding, prvAddress);
                        BindingOptionsClass.ApplyTo(prvFactory.Endpoint, prvOptions);
                        prvChannel = prvFactory.CreateChannel();
                    }
                    return prvChannel;
                }
            }
        }

        /// <summary>
        /// Closes the channel and its factory; a faulted one is aborted instead.
        /// </summary>
        public void Close()
        {
            lock (prvLock)
            {
                Close(prvChannel as ICommunicationObject);
                Close(prvFactory);
                prvChannel = null;
                prvFactory = null;
            }
        }

        static bool IsUsable(ICommunicationObject communicationObject)
        {
            var state = communicationObject.State;
            return state == CommunicationState.Created || state == CommunicationState.Opening || state == CommunicationState.Opened;
        }

        static void Close(ICommunicationObject communicationObject)
        {
            if (communicationObject == null)
                return;
            if (communicationObject.State == CommunicationState.Faulted)
            {
                communicationObject.Abort();
                return;
            }
            try
            {
                communicationObject.Close();
            }
            catch (Exception)
            {
                communicationObject.Abort();
                throw;
            }
        }

        static void Drop(ICommunicationObject communicationObject)
        {
            if (communicationObject != null)
                communicationObject.Abort();
        }
    }
}
