// Stand-ins for OMCS, the commercial audio/video framework with its own multimedia server, and for the
// ESBasic delegates it uses; CameraAndAudioCheckForm and CameraAndAudioDevicesChecker are built on them.
// Devices and a server: plain. The devices are this machine's (/dev/video*, /dev/snd); the "server" is a
// port registered in this process; connecting checks the manager and the chosen device, and streams nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace ESBasic
{
    public delegate void CbGeneric<T>(T obj);
    public delegate void CbGeneric<T1, T2, T3>(T1 obj1, T2 obj2, T3 obj3);
}

namespace OMCS
{
    public class OMCSConfiguration { }
    public enum MultimediaDeviceType { Camera, Microphone, Speaker }
    public enum RotateAngle { None }
}

namespace OMCS.Tools
{
    public enum DeviceState { NotUsed, IsUsed }

    public class DeviceInformation
    {
        public DeviceInformation(int index, string name)
        {
            Index = index;
            Name = name;
        }
        public int Index { get; private set; }
        public string Name { get; private set; }
        public override string ToString() { return Name; }
    }

    public class CameraInformation : DeviceInformation
    {
        public CameraInformation(int index, string name) : base(index, name) { }
    }

    public class MicrophoneInformation : DeviceInformation
    {
        public MicrophoneInformation(int index, string name) : base(index, name) { }
    }

    public class SpeakerInformation : DeviceInformation
    {
        public SpeakerInformation(int index, string name) : base(index, name) { }
    }

    public class CameraCapability
    {
        public CameraCapability(Size videoSize) { VideoSize = videoSize; }
        public Size VideoSize { get; private set; }
        public override string ToString() { return VideoSize.Width + "x" + VideoSize.Height; }
    }

    internal static class DeviceNodes
    {
        internal static string[] Find(string folder, string pattern)
        {
            return Directory.Exists(folder) ? Directory.GetFiles(folder, pattern).OrderBy(f => f).Select(Path.GetFileName).ToArray() : new string[0];
        }
    }

    public static class Camera
    {
        public static List<CameraInformation> GetCameras()
        {
            return DeviceNodes.Find("/dev", "video*").Select((n, i) => new CameraInformation(i, n)).ToList();
        }

        public static List<CameraCapability> GetCameraCapability(int index)
        {
            List<CameraCapability> list = new List<CameraCapability>();
            if (index >= 0 && index < GetCameras().Count)
            {
                list.Add(new CameraCapability(new Size(640, 480)));
                // Fixed sizes for any existing index, not the device's real modes; an out-of-range
                // index gives an empty list.
                list.Add(new CameraCapability(new Size(320, 240)));
            }
            return list;
        }

        /// <summary>
        /// Always NotUsed here, whatever the camera's actual state.
        /// </summary>
        public static DeviceState GetCameraState(int index) { return DeviceState.NotUsed; }
    }

    public static class SoundDevice
    {
        public static List<MicrophoneInformation> GetMicrophones()
        {
            return DeviceNodes.Find("/dev/snd", "pcmC*D*c").Select((n, i) => new MicrophoneInformation(i, n)).ToList();
        }

        public static List<SpeakerInformation> GetSpeakers()
        {
            return DeviceNodes.Find("/dev/snd", "pcmC*D*p").Select((n, i) => new SpeakerInformation(i, n)).ToList();
        }

        public static bool IsSoundCardInstalled()
        {
            return DeviceNodes.Find("/dev/snd", "controlC*").Length > 0;
        }
    }
}

namespace OMCS.Server
{
    public interface IMultimediaServer { int Port { get; } }

    public class DefaultUserVerifier { }

    public static class MultimediaServerFactory
    {
        internal static readonly HashSet<int> Ports = new HashSet<int>();

        private class MultimediaServer : IMultimediaServer
        {
            public int Port { get; set; }
        }

        public static IMultimediaServer CreateMultimediaServer(int port, DefaultUserVerifier verifier, OMCSConfiguration config, bool securityLog)
        {
            lock (Ports) Ports.Add(port);
            return new MultimediaServer { Port = port };
        }
    }
}

namespace OMCS.Passive
{
    using ESBasic;
    using OMCS.Tools;

    public enum ConnectResult { Successful, NotInitialized, OwnerNotOnline, DeviceNotExist }
    public enum ChannelMode { MemberChat }
    public enum VideoDrawMode { LocalAndPeer }

    public interface IMultimediaManager
    {
        /// <summary>
        /// Declared here, but this stub never raises it.
        /// </summary>
        event CbGeneric<MultimediaDeviceType, int, string> DeviceErrorOccurred;
        int CameraDeviceIndex { get; set; }
        int MicrophoneDeviceIndex { get; set; }
        int SpeakerIndex { get; set; }
        ChannelMode ChannelMode { get; set; }
        Size CameraVideoSize { get; set; }
        void Initialize(string userId, string password, string displayName, int port);
        void Dispose();
    }

    public static class MultimediaManagerFactory
    {
        private static readonly MultimediaManager singleton = new MultimediaManager();

        public static IMultimediaManager GetSingleton() { return singleton; }

        /// <summary>What connecting to the owner's device gives with the manager as it is now.</summary>
        internal static ConnectResult Connect(string ownerId, MultimediaDeviceType type)
        {
            if (singleton.UserId == null) return ConnectResult.NotInitialized;
            if (singleton.UserId != ownerId) return ConnectResult.OwnerNotOnline;
            int index = type == MultimediaDeviceType.Camera ? singleton.CameraDeviceIndex : singleton.MicrophoneDeviceIndex;
            int count = type == MultimediaDeviceType.Camera ? Camera.GetCameras().Count : SoundDevice.GetMicrophones().Count;
            return index >= 0 && index < count ? ConnectResult.Successful : ConnectResult.DeviceNotExist;
        }

        private class MultimediaManager : IMultimediaManager
        {
            public event CbGeneric<MultimediaDeviceType, int, string> DeviceErrorOccurred;
            public string UserId;
            public int CameraDeviceIndex { get; set; }
            public int MicrophoneDeviceIndex { get; set; }
            public int SpeakerIndex { get; set; }
            public ChannelMode ChannelMode { get; set; }
            public Size CameraVideoSize { get; set; }

            public void Initialize(string userId, string password, string displayName, int port)
            {
                lock (Server.MultimediaServerFactory.Ports)
                {
                    if (!Server.MultimediaServerFactory.Ports.Contains(port))
                        throw new Exception("No multimedia server on port " + port + ".");
                }
                UserId = userId;
            }

            public void Dispose() { UserId = null; }
        }
    }

    /// <summary>Connects to an owner's device on another thread and reports through ConnectEnded.</summary>
    internal class DeviceConnection
    {
        private readonly MultimediaDeviceType type;
        internal bool Connected;

        internal DeviceConnection(MultimediaDeviceType type) { this.type = type; }

        internal void BeginConnect(string ownerId, CbGeneric<ConnectResult> ended)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                ConnectResult result = MultimediaManagerFactory.Connect(ownerId, type);
                Connected = result == ConnectResult.Successful;
                // The result comes at once from the manager's current state. There is no waiting
                // for the owner to come online, so WaitOwnerOnlineSpanInSecs has no effect, and
                // ended runs on a thread-pool thread.
                if (ended != null) ended(result);
            });
        }
    }
}

namespace OMCS.Passive.Video
{
    using ESBasic;

    public class CameraConnector : Control
    {
        private readonly DeviceConnection connection = new DeviceConnection(MultimediaDeviceType.Camera);

        public event CbGeneric<ConnectResult> ConnectEnded;

        public bool AutoSynchronizeVideoToAudio { get; set; }
        public bool DisplayVideoParameters { get; set; }
        public RotateAngle RotateAngle { get; set; }
        public VideoDrawMode VideoDrawMode { get; set; }
        public int WaitOwnerOnlineSpanInSecs { get; set; }
        public bool Connected { get { return connection.Connected; } }

        public void BeginConnect(string ownerId) { connection.BeginConnect(ownerId, ConnectEnded); }
        /// <summary>
        /// Disconnect only clears the flag; there is no stream to stop and no event is raised.
        /// </summary>
        public void Disconnect() { connection.Connected = false; }
    }
}

namespace OMCS.Passive.Audio
{
    using ESBasic;

    public class MicrophoneConnector : Component
    {
        private readonly DeviceConnection connection = new DeviceConnection(MultimediaDeviceType.Microphone);

        public MicrophoneConnector(IContainer container) { container.Add(this); }

        public event CbGeneric<ConnectResult> ConnectEnded;

        /// <summary>
        /// Stored but never read: no audio flows in this stub.
        /// </summary>
        public bool Mute { get; set; }
        public bool SpringReceivedEventWhenMute { get; set; }
        public int WaitOwnerOnlineSpanInSecs { get; set; }
        public bool Connected { get { return connection.Connected; } }

        public void BeginConnect(string ownerId) { connection.BeginConnect(ownerId, ConnectEnded); }
        public void Disconnect() { connection.Connected = false; }
    }
}
