// Stand-in for f_in_box (f_in_box__lib), the host that plays a Flash movie inside a form; MainForm's
// panel and RemoteControl's bar are built on it. No Flash player can run here. Plain: it keeps the movie
// but plays nothing, writes each call to the movie on standard output, and lets the movie's side
// (CallFromMovie) make the calls a movie would.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace f_in_box__lib
{
    public class f_in_box__form : Form
    {
        public delegate void OnFlashCallEventHandler(object sender, string request);

        public event OnFlashCallEventHandler OnFlashCall;

        public byte[] Movie { get; private set; }

        public void PutMovieFromStream(Stream stream)
        {
            MemoryStream movie = new MemoryStream();
            stream.CopyTo(movie);
            stream.Close();
            Movie = movie.ToArray();
        }

        public void FlashMethod_Play() { }

        public string FlashMethod_CallFunction(string request)
        {
            Console.WriteLine(request);
            return "";
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Movie != null) e.Graphics.DrawString("Flash movie: " + Movie.Length + " bytes", Font, Brushes.Gray, 8, 8);
        }

        /// <summary>The movie's side: a call from the movie to its host.</summary>
        public void CallFromMovie(string request)
        {
            if (OnFlashCall != null) OnFlashCall(this, request);
        }
    }
}
