/*
 * Declares the callback signature for network speed change notifications, passing a sender and
 * event arguments.
 */
namespace FenroTor {
    using System.Management;
    using System.Net.Sockets;
    using System.Net.NetworkInformation;
    using System.Security;
    using System.Windows.Forms;
    using FenroTor.Utility;

    public delegate void NetworkSpeedChangedEventHandler(object sender, NetworkSpeedChangedEventArgs e);
}
