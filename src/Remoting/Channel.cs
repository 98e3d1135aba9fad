/*
 * Sets up and tears down the process's single IPC remoting channel, held in one static field that
 * both methods share. Connect builds binary client and server formatter providers, finds the local
 * name of the well-known Everyone group, and registers a channel whose port only that group may
 * open. On any exception it calls Disconnect and returns false. Disconnect unregisters the channel
 * and clears the field, so calling it again does nothing.
 */
using IAStorUtil.StorageAction;
using System.Globalization;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Security.Principal;

namespace IAStorUtil.Remoting
{
    public static class Channel
    {
        /// <summary>
        /// Null until Connect builds a channel, and null again after Disconnect; Disconnect checks
        /// it to decide whether anything needs unregistering.
        /// </summary>
        private static IpcChannel mChannel;

        public static bool Connect()
        {
            bool ret = false;

            try
            {
                BinaryServerFormatterSinkProvider ipcServerProvider = new BinaryServerFormatterSinkProvider();
                ipcServerProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

                BinaryClientFormatterSinkProvider provider = new BinaryClientFormatterSinkProvider();

                // find user group
                string userGroup = "everyone";
                IdentityReferenceCollection groups = WindowsIdentity.GetCurrent().Groups;
                SecurityIdentifier worldSID = new SecurityIdentifier(
                   WellKnownSidType.WorldSid, null);

                NTAccount ntAccount;

                // The default "everyone" is replaced by the name the World SID translates to,
                // which can differ by system language; if the current token lacks that SID, the
                // default stays.
                foreach (IdentityReference group in groups)
                {
                    if (group.Value == worldSID.Value)
                    {
                        // sid represents "everyone" on this machine
                        ntAccount = (NTAccount)group.Translate(typeof(NTAccount));
                        userGroup = ntAccount.Value;
                    }
                }

                // specify permissions on server channel
                System.Collections.IDictionary properties = new System.Collections.Hashtable();
                // The tick count makes each channel's port name differ between processes, so
                // several clients can open channels at once.
                properties["portName"] = string.Format(CultureInfo.InvariantCulture, "ClientChannel{0}", System.DateTime.Now.Ticks); //randomizing port name
                properties["authorizedGroup"] = userGroup;
                properties["exclusiveAddressUse"] = "false";

                // serialize all type information
                properties["includeVersions"] = "false";

                mChannel = new IpcChannel(properties, provider, ipcServerProvider);

                // Passing true asks remoting to secure the channel.
                ChannelServices.RegisterChannel(mChannel, true);
                ret = true;
            }
            catch
            {
                Disconnect();
            }

            return ret;
        }

        public static void Disconnect()
        {
            if (mChannel != null)
            {
                ChannelServices.UnregisterChannel(mChannel);
                mChannel = null;
            }
        }
    }
}
