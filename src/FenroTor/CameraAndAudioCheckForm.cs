/*
 * Lets the user pick a camera, resolution, microphone and speaker and test them against a
 * multimedia server that the constructor tries to start locally on port 9100. The constructor
 * fills the device lists through btnRefresh_Click and subscribes to device errors and to both
 * connectors' ConnectEnded events. A Test click configures the shared manager from the selected
 * indexes, initializes it as a test user on port 9100 and starts asynchronous connects. The
 * ConnectEnded handlers then update the UI on the UI thread and enable Return. Return, which form
 * closing also runs, disconnects both connectors, disposes the manager and unlocks the choices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using OMCS.Tools;
using OMCS.Passive;

namespace FenroTor
{
    public partial class CameraAndAudioCheckForm : BaseForm
    {
        /// <summary>
        /// Stays null if server creation throws, because that exception is swallowed in the
        /// constructor.
        /// </summary>
        OMCS.Server.IMultimediaServer m_multimediaServer;
        /// <summary>
        /// Shared singleton: subscribed to here and unsubscribed in Dispose. The same instance is
        /// reconfigured and initialized again on every Test click.
        /// </summary>
        IMultimediaManager m_multimediaMgr = OMCS.Passive.MultimediaManagerFactory.GetSingleton();
        /// <summary>
        /// Set by cboCamera_SelectedIndexChanged. When true, btnTest_Click connects only the
        /// microphone.
        /// </summary>
        bool m_isOtherApplicationUsingCamera = false;
        public CameraAndAudioCheckForm()
        {
            this.InitializeComponent();

            try
            {
                OMCS.OMCSConfiguration config = new OMCS.OMCSConfiguration();
                // Port 9100 must match the port passed to Initialize in btnTest_Click. Any failure
                // here is ignored and the form still opens.
                m_multimediaServer = OMCS.Server.MultimediaServerFactory.CreateMultimediaServer(9100, new OMCS.Server.DefaultUserVerifier(), config, false);
            }
            catch
            {
            }
            m_multimediaMgr.DeviceErrorOccurred += this.m_multimediaMgr_DeviceErrorOccurred;

            cameraConnector.ConnectEnded += this.cameraConnector_ConnectEnded;
            microphoneConnector.ConnectEnded += this.microphoneConnector_ConnectEnded;

            // Filling cboCamera raises cboCamera_SelectedIndexChanged, which loads the resolution
            // list and the camera-in-use warning.
            this.btnRefresh_Click(this.btnRefresh, new EventArgs());

            this.MaxButtonVisible = false;
            this.MixButtonVisible = false;
        }

        void m_multimediaMgr_DeviceErrorOccurred(OMCS.MultimediaDeviceType deviceType, int errorValue, string errorMessage)
        {
            // Device errors may arrive off the UI thread. BeginInvoke queues this same handler
            // with the same arguments on the UI thread and returns, so the second pass shows the
            // message.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ESBasic.CbGeneric<OMCS.MultimediaDeviceType, int, string>(this.m_multimediaMgr_DeviceErrorOccurred), deviceType, errorValue, errorMessage);
                return;
            }

            MessageBox.Show(string.Format("DeviceType:{0}, ErrorMessage:{1}.\r Please select a different audio/video device.", deviceType, errorMessage));
        }

        private void microphoneConnector_ConnectEnded(OMCS.Passive.ConnectResult res)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ESBasic.CbGeneric<OMCS.Passive.ConnectResult>(this.microphoneConnector_ConnectEnded), res);
                return;
            }

            // On failure the label shows the ConnectResult name, for example its text for a
            // timeout.
            if (res == OMCS.Passive.ConnectResult.Successful)
            {
                this.lblMicrophoneMessage.Visible = false;
            }
            else
            {
                this.lblMicrophoneMessage.Visible = true;
                this.lblMicrophoneMessage.Text = res.ToString();
            }
            // Each connector's handler restores the cursor and enables Return on its own.
            // Whichever connect ends first unlocks Return, even while the other is still pending.
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblLoading.Visible = false;
            this.btnReturn.Enabled = true;
        }

        private void cameraConnector_ConnectEnded(OMCS.Passive.ConnectResult res)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ESBasic.CbGeneric<OMCS.Passive.ConnectResult>(this.cameraConnector_ConnectEnded), res);
                return;
            }

            if (res == OMCS.Passive.ConnectResult.Successful)
            {
                this.lblCameraMessage.Visible = false;
            }
            else
            {
                this.lblCameraMessage.Visible = true;
                this.lblCameraMessage.Text = res.ToString();
            }

            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblLoading.Visible = false;
            this.btnReturn.Enabled = true;
        }

        private void btnTest_Click(object sender, EventArgs e)
        {
            try
            {
                this.lblMicrophoneMessage.Visible = false;
                this.lblSpeakerMessage.Visible = false;
                // A missing sound card only shows a warning; the test still goes on.
                if (!OMCS.Tools.SoundDevice.IsSoundCardInstalled())
                {
                    this.lblSpeakerMessage.Visible = true;
                    this.lblSpeakerMessage.Text = "Warning: No OmniPass Sound Card is Installed.";
                }

                // The 'as' cast gives null when nothing is selected, and the size then falls back
                // to 320x240.
                CameraCapability capability = cboResolution.SelectedItem as CameraCapability;

                // SelectedIndex is -1 when a list is empty, and that value is passed through
                // unchanged.
                m_multimediaMgr.CameraDeviceIndex = cboCamera.SelectedIndex;
                m_multimediaMgr.MicrophoneDeviceIndex = cboMicrophone.SelectedIndex;
                m_multimediaMgr.SpeakerIndex = cboSpeaker.SelectedIndex;
                m_multimediaMgr.ChannelMode = OMCS.Passive.ChannelMode.MemberChat;
                m_multimediaMgr.CameraVideoSize = capability == null ? new System.Drawing.Size(320, 240) : capability.VideoSize;
                // All device and size settings are assigned before Initialize, and the connects
                // below follow it. The user ID matches the one the connectors target.
                m_multimediaMgr.Initialize("TestUserId", "", "TestDisplayName", 9100);

                Cursor = Cursors.WaitCursor;
                this.lblLoading.Visible = true;
                this.microphoneConnector.BeginConnect("TestUserId");
                // When the camera is busy only the microphone connects, so its ConnectEnded alone
                // ends the loading state.
                if(!m_isOtherApplicationUsingCamera)
                    cameraConnector.BeginConnect("TestUserId");

                // Choices stay locked until btnReturn_Click re-enables them, so settings cannot
                // change while connected.
                this.btnTest.Enabled = false;
                this.btnRefresh.Enabled = false;
                this.cboCamera.Enabled = false;
                this.cboMicrophone.Enabled = false;
                this.cboSpeaker.Enabled = false;
                this.cboResolution.Enabled = false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            try
            {
                cameraConnector.Disconnect();
                microphoneConnector.Disconnect();
                // Disposes the singleton, but the field keeps it; the next Test click sets its
                // properties and calls Initialize on that same instance.
                m_multimediaMgr.Dispose();

                this.btnTest.Enabled = true;
                this.btnReturn.Enabled = false;
                this.btnRefresh.Enabled = true;
                this.cboCamera.Enabled = true;
                this.cboMicrophone.Enabled = true;
                this.cboSpeaker.Enabled = true;
                this.cboResolution.Enabled = true;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // Each list is rebound to fresh device data and has its first entry selected only
                // if it is not empty.
                IList<CameraInformation> cameras = Camera.GetCameras();
                this.cboCamera.DataSource = cameras;
                if (cameras.Count > 0)
                {
                    this.cboCamera.SelectedIndex = 0;
                }

                IList<MicrophoneInformation> microphones = SoundDevice.GetMicrophones();
                this.cboMicrophone.DataSource = microphones;
                if (microphones.Count > 0)
                {
                    this.cboMicrophone.SelectedIndex = 0;
                }

                IList<SpeakerInformation> speakers = OMCS.Tools.SoundDevice.GetSpeakers();
                this.cboSpeaker.DataSource = speakers;
                if (speakers.Count > 0)
                {
                    this.cboSpeaker.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void cboCamera_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Resolutions come from the camera at the selected index and are refreshed whenever
            // the camera choice changes.
            List<CameraCapability> capabilities = OMCS.Tools.Camera.GetCameraCapability(this.cboCamera.SelectedIndex);
            this.cboResolution.DataSource = capabilities;
            if (capabilities.Count > 0)
            {
                this.cboResolution.SelectedIndex = 0;
            }

            // Recomputed on every camera change, so switching to a free camera clears the flag and
            // the warning.
            this.m_isOtherApplicationUsingCamera = OMCS.Tools.Camera.GetCameraState(this.cboCamera.SelectedIndex) == DeviceState.IsUsed;
            if (m_isOtherApplicationUsingCamera)
            {
                this.lblCameraMessage.Text = "Warning: This Camera has been used by other application , if you want to use the camera, please stop using the camera by other application.";
                this.lblCameraMessage.Visible = true;
            }
            else
            {
                this.lblCameraMessage.Visible = false;
            }
        }

        private void CameraAndAudioCheckForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing runs the Return path with null sender and arguments, which that handler
            // ignores. This happens even if Test never ran, and any error is shown in a message
            // box.
            this.btnReturn_Click(null, null);
        }
        
    }
}
