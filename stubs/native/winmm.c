/*
 * Stand-in for Windows' winmm.dll, built as libwinmm.so (Mono finds it for [DllImport("winmm.dll")]).
 * - timeBeginPeriod/timeEndPeriod: nothing to set on Linux, they return TIMERR_NOERROR.
 * - No wave input device: waveInGetNumDevs answers 0 (track detection then takes the loopback capture).
 * - A plain MIDI device with one input ("Stand-in MIDI") and one output of the same name.
 *   Bytes written with winmm_stub_midi_in_write reach the open, started input's callback:
 *   one MIM_DATA per short message (running status kept); SysEx goes nowhere, since no
 *   input buffer is ever added. What the program sends (short messages and SysEx) is kept
 *   and read back with winmm_stub_midi_out_read.
 *   For a run: WINMM_STUB_MIDI_IN names a file or FIFO whose bytes are fed to the input
 *   while it is open; WINMM_STUB_MIDI_OUT names a file the sent bytes are appended to.
 */
#define _GNU_SOURCE
#include <stdint.h>
#include <string.h>
#include <stdlib.h>
#include <stdio.h>
#include <pthread.h>
#include <time.h>
#include <unistd.h>
#include <fcntl.h>
#include <poll.h>

#define MMSYSERR_NOERROR 0
#define MMSYSERR_ERROR 1
#define MMSYSERR_BADDEVICEID 2
#define MMSYSERR_ALLOCATED 4
#define MMSYSERR_INVALHANDLE 5
#define MMSYSERR_INVALPARAM 11
#define MIM_OPEN 0x3C1
#define MIM_CLOSE 0x3C2
#define MIM_DATA 0x3C3
#define MOD_MIDIPORT 1
#define DEVICE_NAME "Stand-in MIDI"

typedef void (*MidiInProc)(void *h, uint32_t msg, uintptr_t instance, uintptr_t p1, uintptr_t p2);

typedef struct { uint16_t mid, pid; uint32_t driverVersion; char name[32]; uint32_t support; } MIDIINCAPS;
typedef struct { uint16_t mid, pid; uint32_t driverVersion; char name[32];
                 uint16_t technology, voices, notes, channelMask; uint32_t support; } MIDIOUTCAPS;
typedef struct { char *data; uint32_t bufferLength; } MIDIHDR; /* leading fields of winmm's MIDIHDR */

/* recursive: the input callback may call back in */
static pthread_mutex_t lock = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP;
static int in_open, in_started, out_open;
static MidiInProc in_proc;
static uintptr_t in_instance;
static struct timespec in_start_time;
static unsigned char running_status, msg[3];
static int msg_len, msg_need, in_sysex;
static pthread_t in_thread;
static int in_thread_running, in_thread_stop;
static unsigned char out_buf[65536];
static int out_len;
static char in_handle, out_handle; /* their addresses are the handles */

uint32_t timeBeginPeriod(uint32_t period) { return 0; }
uint32_t timeEndPeriod(uint32_t period) { return 0; }

uint32_t waveInGetNumDevs(void) { return 0; }

uint32_t midiInGetNumDevs(void) { return 1; }
uint32_t midiOutGetNumDevs(void) { return 1; }

uint32_t midiInGetDevCaps(uintptr_t id, MIDIINCAPS *caps, uint32_t size)
{
    if (id != 0) return MMSYSERR_BADDEVICEID;
    if (caps == NULL || size < sizeof(MIDIINCAPS)) return MMSYSERR_INVALPARAM;
    memset(caps, 0, sizeof(*caps));
    caps->driverVersion = 0x100;
    strcpy(caps->name, DEVICE_NAME);
    return MMSYSERR_NOERROR;
}

uint32_t midiOutGetDevCaps(uintptr_t id, MIDIOUTCAPS *caps, uint32_t size)
{
    if (id != 0) return MMSYSERR_BADDEVICEID;
    if (caps == NULL || size < sizeof(MIDIOUTCAPS)) return MMSYSERR_INVALPARAM;
    memset(caps, 0, sizeof(*caps));
    caps->driverVersion = 0x100;
    strcpy(caps->name, DEVICE_NAME);
    caps->technology = MOD_MIDIPORT;
    caps->channelMask = 0xFFFF;
    return MMSYSERR_NOERROR;
}

/* Length of a short message by its status byte (0 for SysEx start/end). */
static int message_length(unsigned char status)
{
    if (status < 0xC0 || (status >= 0xE0 && status < 0xF0) || status == 0xF2) return 3;
    if (status < 0xE0 || status == 0xF1 || status == 0xF3) return 2;
    if (status == 0xF0 || status == 0xF7) return 0;
    return 1;
}

static void deliver(const unsigned char *m, int len)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    uintptr_t ms = (now.tv_sec - in_start_time.tv_sec) * 1000 + (now.tv_nsec - in_start_time.tv_nsec) / 1000000;
    uintptr_t packed = m[0] | (len > 1 ? m[1] << 8 : 0) | (len > 2 ? m[2] << 16 : 0);
    in_proc(&in_handle, MIM_DATA, in_instance, packed, ms);
}

/* Feeds bytes to the input as the device would send them; returns the number of short messages delivered. */
int winmm_stub_midi_in_write(const unsigned char *data, int len)
{
    int delivered = 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < len; i++)
    {
        unsigned char b = data[i];
        if (b >= 0xF8) { /* real-time bytes stand alone, even inside other messages */
            if (in_started && in_proc) { deliver(&b, 1); delivered++; }
            continue;
        }
        if (b & 0x80) {
            in_sysex = (b == 0xF0);
            msg_len = 0;
            if (b == 0xF0 || b == 0xF7) continue;
            running_status = b < 0xF0 ? b : 0;
            msg[msg_len++] = b;
            msg_need = message_length(b);
        } else {
            if (in_sysex) continue;
            if (msg_len == 0) { /* running status */
                if (!running_status) continue;
                msg[msg_len++] = running_status;
                msg_need = message_length(running_status);
            }
            msg[msg_len++] = b;
        }
        if (msg_len == msg_need) {
            if (in_started && in_proc) { deliver(msg, msg_len); delivered++; }
            msg_len = 0;
        }
    }
    pthread_mutex_unlock(&lock);
    return delivered;
}

static void *in_file_reader(void *path)
{
    int fd = open((const char *)path, O_RDONLY | O_NONBLOCK);
    unsigned char buf[256];
    while (fd >= 0 && !in_thread_stop) {
        struct pollfd p = { fd, POLLIN, 0 };
        if (poll(&p, 1, 100) <= 0) continue;
        ssize_t n = read(fd, buf, sizeof(buf));
        if (n > 0) winmm_stub_midi_in_write(buf, (int)n);
        else { close(fd); fd = open((const char *)path, O_RDONLY | O_NONBLOCK); usleep(100000); }
    }
    if (fd >= 0) close(fd);
    return NULL;
}

uint32_t midiInOpen(void **handle, uint32_t id, MidiInProc callback, uintptr_t instance, uint32_t flags)
{
    if (handle == NULL) return MMSYSERR_INVALPARAM;
    if (id != 0) return MMSYSERR_BADDEVICEID;
    pthread_mutex_lock(&lock);
    if (in_open) { pthread_mutex_unlock(&lock); return MMSYSERR_ALLOCATED; }
    in_open = 1;
    in_started = 0;
    in_proc = callback;
    in_instance = instance;
    msg_len = 0;
    running_status = 0;
    in_sysex = 0;
    *handle = &in_handle;
    pthread_mutex_unlock(&lock);
    if (callback) callback(&in_handle, MIM_OPEN, instance, 0, 0);
    const char *path = getenv("WINMM_STUB_MIDI_IN");
    if (path && *path && !in_thread_running) {
        in_thread_stop = 0;
        in_thread_running = pthread_create(&in_thread, NULL, in_file_reader, (void *)path) == 0;
    }
    return MMSYSERR_NOERROR;
}

uint32_t midiInStart(void *h)
{
    if (h != &in_handle || !in_open) return MMSYSERR_INVALHANDLE;
    pthread_mutex_lock(&lock);
    if (!in_started) clock_gettime(CLOCK_MONOTONIC, &in_start_time);
    in_started = 1;
    pthread_mutex_unlock(&lock);
    return MMSYSERR_NOERROR;
}

uint32_t midiInStop(void *h)
{
    if (h != &in_handle || !in_open) return MMSYSERR_INVALHANDLE;
    pthread_mutex_lock(&lock);
    in_started = 0;
    pthread_mutex_unlock(&lock);
    return MMSYSERR_NOERROR;
}

uint32_t midiInReset(void *h) { return midiInStop(h); }

uint32_t midiInClose(void *h)
{
    if (h != &in_handle || !in_open) return MMSYSERR_INVALHANDLE;
    if (in_thread_running) {
        in_thread_stop = 1;
        pthread_join(in_thread, NULL);
        in_thread_running = 0;
    }
    pthread_mutex_lock(&lock);
    MidiInProc proc = in_proc;
    in_open = in_started = 0;
    in_proc = NULL;
    pthread_mutex_unlock(&lock);
    if (proc) proc(&in_handle, MIM_CLOSE, in_instance, 0, 0);
    return MMSYSERR_NOERROR;
}

uint32_t midiOutOpen(void **handle, uint32_t id, uintptr_t callback, uintptr_t instance, uint32_t flags)
{
    if (handle == NULL) return MMSYSERR_INVALPARAM;
    if (id != 0) return MMSYSERR_BADDEVICEID;
    if (out_open) return MMSYSERR_ALLOCATED;
    out_open = 1;
    *handle = &out_handle;
    return MMSYSERR_NOERROR;
}

uint32_t midiOutReset(void *h) { return (h == &out_handle && out_open) ? MMSYSERR_NOERROR : MMSYSERR_INVALHANDLE; }

uint32_t midiOutClose(void *h)
{
    if (h != &out_handle || !out_open) return MMSYSERR_INVALHANDLE;
    out_open = 0;
    return MMSYSERR_NOERROR;
}

static void keep(const unsigned char *data, int len)
{
    pthread_mutex_lock(&lock);
    if (out_len + len <= (int)sizeof(out_buf)) {
        memcpy(out_buf + out_len, data, len);
        out_len += len;
    }
    pthread_mutex_unlock(&lock);
    const char *path = getenv("WINMM_STUB_MIDI_OUT");
    if (path && *path) {
        FILE *f = fopen(path, "ab");
        if (f) { fwrite(data, 1, len, f); fclose(f); }
    }
}

uint32_t midiOutShortMsg(void *h, uint32_t message)
{
    if (h != &out_handle || !out_open) return MMSYSERR_INVALHANDLE;
    unsigned char data[3] = { message & 0xFF, (message >> 8) & 0xFF, (message >> 16) & 0xFF };
    /* a message must start with a status byte; a driver rejects anything else */
    if (!(data[0] & 0x80) || message_length(data[0]) == 0) return MMSYSERR_ERROR;
    keep(data, message_length(data[0]));
    return MMSYSERR_NOERROR;
}

uint32_t midiOutPrepareHeader(void *h, MIDIHDR *hdr, uint32_t size)
{
    if (h != &out_handle || !out_open) return MMSYSERR_INVALHANDLE;
    return hdr == NULL ? MMSYSERR_INVALPARAM : MMSYSERR_NOERROR;
}

uint32_t midiOutUnprepareHeader(void *h, MIDIHDR *hdr, uint32_t size) { return midiOutPrepareHeader(h, hdr, size); }

uint32_t midiOutLongMsg(void *h, MIDIHDR *hdr, uint32_t size)
{
    if (h != &out_handle || !out_open) return MMSYSERR_INVALHANDLE;
    if (hdr == NULL || hdr->data == NULL) return MMSYSERR_INVALPARAM;
    keep((const unsigned char *)hdr->data, (int)hdr->bufferLength);
    return MMSYSERR_NOERROR;
}

/* Copies up to max bytes of what the program sent, oldest first, and drops them; returns the count. */
int winmm_stub_midi_out_read(unsigned char *data, int max)
{
    pthread_mutex_lock(&lock);
    int n = out_len < max ? out_len : max;
    memcpy(data, out_buf, n);
    memmove(out_buf, out_buf + n, out_len - n);
    out_len -= n;
    pthread_mutex_unlock(&lock);
    return n;
}
