/* Stand-in for NNScreen.dll, the SDK of the voice/video server that RemoteControl (the voice-service bar)
 * drives. Plain: no audio, video or network. It keeps the callback NNSSetCallBack gives it and reports
 * through it, with RemoteControl's message numbers, what the server would; NNSServerSend is the server's
 * side, for the example and tests. */
#include <stdlib.h>
#include <string.h>

typedef int (*DataRec)(unsigned int userData, const char *user, const char *data, int len, int type);

enum { MSG_LOGIN = 0x204, MSG_DISCONNECT = 0x20c, STATUS_LEN = -1 };

static DataRec callback;
static unsigned int callbackData;
static char status[256] = "READY";
static char peer[256] = "";

static void Report(const char *user, const char *data, int len, int type)
{
    if (callback) callback(callbackData, user, data, len, type);
}

static void SetState(const char *newStatus, const char *newPeer)
{
    strncpy(status, newStatus, sizeof status - 1);
    strncpy(peer, newPeer, sizeof peer - 1);
}

/* The server's side: a message as the server sends it; a status (len -1) also sets status and peer. */
void NNSServerSend(int type, const char *user, const char *text, int len)
{
    if (len == STATUS_LEN) SetState(text, user);
    Report(user, text, len, type);
}

void NNSSetCallBack(DataRec function, unsigned int handle)
{
    callback = function;
    callbackData = handle;
}

int NNSCreateWindow(void *parent) { return 1; }
int NNSInitVideoDevice(void *show, int device) { return 2; }
void NNSDestory(void) { callback = 0; }
int NNSSetDevice(int device) { return 1; }
int NNSIsFromServer(void) { return peer[0] != 0; }

int NNSLogin(const char *ip, const char *serial)
{
    int ok = ip && serial && ip[0] && serial[0];
    Report(serial ? serial : "", ip ? ip : "", ok ? (int)strlen(ip) : 0, MSG_LOGIN);
    return ok;
}

int NNSConnect(const char *user, int userServer)
{
    NNSServerSend(0, user, "CONNECTING", STATUS_LEN);
    NNSServerSend(0, user, "CONNECTED", STATUS_LEN);
    return 1;
}

int NNSConnectName(const char *user, int userServer) { return NNSConnect(user, userServer); }

void NNSStopChat(void)
{
    SetState("READY", "");
    Report("", "", 0, MSG_DISCONNECT);
}

/* Mono frees a returned string, so it gets a copy. */
char *NNSGetStatus(int type) { return strdup(type == 4 ? peer : status); }

int NNSGetStatusVB(int type, char *buf)
{
    strcpy(buf, type == 4 ? peer : status);
    return (int)strlen(buf);
}

/* An empty send with no length asks for the local id: RemoteControl passes a StringBuilder (a buffer of its
 * capacity) or an empty string, which Mono copies into a malloc'd block of at least 24 bytes. */
int NNSSendData(const char *user, char *text, int len, unsigned char type)
{
    if (len == 0 && text[0] == 0) strcpy(text, "8001");
    return 1;
}

int NNSSendDataName(const char *user, const char *text, int len, unsigned char type) { return 1; }
