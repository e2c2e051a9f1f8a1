using System;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Collections;
using System.Runtime.Serialization.Formatters;

namespace DevExpress.EasyTest.Framework.Utils {
	/// <summary>
	/// Registers .NET Remoting TCP channels and activated types, skipping any that are already
	/// registered. Channels are compared by ChannelName and types by full type name, so repeated
	/// calls do nothing and do not fail on duplicates.
	/// </summary>
	public class BaseRemotingRegistration {
		static bool IsChannelRegistered(IChannel channel) {
			IChannel[] registeredChannels = ChannelServices.RegisteredChannels;
			foreach(IChannel existsChannel in registeredChannels) {
				if(existsChannel.ChannelName == channel.ChannelName) return true;
			}
			return false;
		}
		static bool IsRegisteredType(Type type, TypeEntry[] registeredEntries) {
			foreach(TypeEntry existsEntry in registeredEntries) {
				if(existsEntry.TypeName == type.FullName) {
					return true;
				}
			}
			return false;
		}
		static bool IsRegisteredServiceType(Type type) {
			return IsRegisteredType(type, RemotingConfiguration.GetRegisteredActivatedServiceTypes());
		}
		static bool IsRegisteredClientType(Type type) {
			return IsRegisteredType(type, RemotingConfiguration.GetRegisteredActivatedClientTypes());
		}
		public static void RegisterChannel(IChannel channel) {
			if(!IsChannelRegistered(channel)) ChannelServices.RegisterChannel(channel, false);
		}
		public static void RegisterServiceType(Type type) {
			if(!IsRegisteredServiceType(type)) RemotingConfiguration.RegisterActivatedServiceType(type);
		}
		public static void RegisterClientType(Type type, String appUri) {
			if(!IsRegisteredClientType(type)) RemotingConfiguration.RegisterActivatedClientType(type, appUri);
		}
		/// <summary>
		/// Makes the server side listen on the given port with a binary formatter at
		/// TypeFilterLevel.Low, then registers the type for client activation. Every channel made
		/// here has an empty name. A later call with a different port therefore counts as already
		/// registered and adds no channel.
		/// </summary>
		public static void Register(int communicationPort, Type type) {
#pragma warning disable 612, 618
			BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
#pragma warning restore 612, 618
			provider.TypeFilterLevel = TypeFilterLevel.Low;
			RegisterChannel(new TcpChannel(new Hashtable { { "name", string.Empty }, { "port", communicationPort } }, null, provider));

			RegisterServiceType(type);
		}
	}
}
