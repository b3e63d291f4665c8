/* Stand-in for user32.dll's SetWindowText, with which RemoteControl captions the voice server's video
 * window (a window of the NNScreen stand-in, which shows nothing). */
int SetWindowText(int hwnd, const char *text) { return 1; }
