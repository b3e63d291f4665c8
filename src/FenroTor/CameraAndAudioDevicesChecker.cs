/*
 * Probes the machine once for cameras, microphones and speakers through the OMCS.Tools device
 * queries and packs the three answers into a read-only snapshot. Check is the only way to build a
 * CameraAndAudioDevicesState here, since its constructor is internal, and each flag is true
 * exactly when the matching list has at least one entry.
 */
using System.Collections.Generic;
using OMCS.Tools;

namespace FenroTor
{
    public class CameraAndAudioDevicesChecker
    {
        public static CameraAndAudioDevicesState Check()
        {
            IList<CameraInformation> cameraList = Camera.GetCameras();
            // A device counts as installed whenever the list is non-empty; how many were found is
            // not kept, so two cameras and one camera give the same result.
            bool isCameraInstall = !(cameraList.Count == 0);

            IList<MicrophoneInformation> miceList = SoundDevice.GetMicrophones();
            bool isAudioInstall = !(miceList.Count == 0);

            IList<SpeakerInformation> speakerList = SoundDevice.GetSpeakers();
            bool isSpeakerInstall = !(speakerList.Count == 0);

            CameraAndAudioDevicesState state = new CameraAndAudioDevicesState(isCameraInstall, isAudioInstall, isSpeakerInstall);
            return state;
        }
    }

    public class CameraAndAudioDevicesState
    {
        /// <summary>
        /// These true defaults are always overwritten by the constructor, and with no setters a
        /// snapshot never changes after Check returns it.
        /// </summary>
        private bool _IsCameraInstall = true;
        private bool _IsAudioInstall = true;
        private bool _IsSpeakerInstall = true;

        internal CameraAndAudioDevicesState(bool isCameraInstall, bool isAudioInstall, bool isSpeakerInstall)
        {
            this._IsCameraInstall = isCameraInstall;
            this._IsAudioInstall = isAudioInstall;
            this._IsSpeakerInstall = isSpeakerInstall;
        }

        ///// <summary>
        ///// 是否摄像头可用
        ///// </summary>
        public bool IsCameraInstall
        {
            get { return _IsCameraInstall; }
        }

        ///// <summary>
        ///// 麦克风是否可用
        ///// </summary>
        public bool IsAudioInstall
        {
            get { return _IsAudioInstall; }
        }


        ///// <summary>
        ///// 喇叭是否可用
        ///// </summary>
        public bool IsSpeakerInstall
        {
            get { return _IsSpeakerInstall; }
        }

    }


}
