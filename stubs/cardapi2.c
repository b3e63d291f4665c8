/* Stand-in for cardapi2.dll, the ID card reader's device library that IDCardReader calls. A device: plain.
 * The reader is there when the environment variable CARDAPI2_CARD names a card file; a card is on it when
 * that file exists. Its UTF-8 lines fill PERSONINFOW's fields in order; "<card file>.bmp" is the photo. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

typedef uint16_t wchar16;

/* IDCardReader.PERSONINFOW: CharSet.Unicode, Pack 4, fixed UTF-16 fields. */
static const int FieldSizes[] = { 16, 2, 10, 10, 36, 20, 16, 10, 10, 2, 4, 36 };
enum { FIELDS = 12, NO_READER = 2, NO_CARD = 10, READ_FAILED = 11 };

/* One UTF-8 line into a UTF-16 field of size chars, cut to leave its terminating zero. */
static void PutField(wchar16 *field, int size, const unsigned char *s)
{
    int n = 0;
    while (*s && *s != '\n' && *s != '\r' && n < size - 1)
    {
        unsigned int c = *s++;
        if (c >= 0xE0) { c = ((c & 0x0F) << 12) | ((s[0] & 0x3F) << 6) | (s[1] & 0x3F); s += 2; }
        else if (c >= 0xC0) { c = ((c & 0x1F) << 6) | (s[0] & 0x3F); s += 1; }
        field[n++] = (wchar16)c;
    }
    field[n] = 0;
}

static int CopyFile(const char *from, const char *to)
{
    FILE *in = fopen(from, "rb"), *out = in ? fopen(to, "wb") : NULL;
    char buf[4096];
    size_t n;
    if (!out) { if (in) fclose(in); return 0; }
    while ((n = fread(buf, 1, sizeof buf, in)) > 0) fwrite(buf, 1, n, out);
    fclose(in);
    fclose(out);
    return 1;
}

int OpenCardReader(int port, unsigned int flag)
{
    return getenv("CARDAPI2_CARD") ? 0 : NO_READER;
}

int CloseCardReader(void) { return 0; }

int GetPersonMsgW(wchar16 *info, const wchar16 *photoFile)
{
    const char *card = getenv("CARDAPI2_CARD");
    char line[512], path[4096], photo[4096];
    FILE *f;
    int i, n = 0;
    if (!card) return NO_READER;
    if (!(f = fopen(card, "r"))) return NO_CARD;
    for (i = 0; i < FIELDS; i++)
    {
        if (!fgets(line, sizeof line, f)) line[0] = 0;
        PutField(info, FieldSizes[i], (unsigned char *)line);
        info += FieldSizes[i];
    }
    fclose(f);
    if (!photoFile || !photoFile[0]) return 0;
    for (i = 0; photoFile[i] && n < (int)sizeof photo - 1; i++) photo[n++] = (char)photoFile[i];
    photo[n] = 0;
    snprintf(path, sizeof path, "%s.bmp", card);
    return CopyFile(path, photo) ? 0 : READ_FAILED;
}
