/*
 * Stand-in for the Windows CE device libraries (coredll.dll, cellcore.dll, phone.dll).
 * The program calls them through DllImport (PDA.cs, ConnectionManager.cs, TransparentMsgBox.cs);
 * off the device they do not exist, so SubiektGTMobile.exe.config maps every spelling to this
 * library, built by the project's build into libwince.so beside the program.
 * Only the functions the program imports are here, answering from this machine.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/sysinfo.h>
#include <time.h>
#include <unistd.h>

#define ERROR_NOT_SUPPORTED 50
#define ERROR_INSUFFICIENT_BUFFER 122
#define IOCTL_DEVICE_ID 0x01010014
#define CONNMGR_STATUS_UNKNOWN 0x00
#define CONNMGR_STATUS_CONNECTED 0x10
#define E_FAIL ((int32_t)0x80004005)

/* ---- this machine's id: 16 bytes from /etc/machine-id (dbus copy or host id otherwise) ---- */

static void machine_id(uint8_t id[16])
{
	static const char *files[] = { "/etc/machine-id", "/var/lib/dbus/machine-id" };
	char text[64];
	size_t f, i;

	for (f = 0; f < sizeof files / sizeof files[0]; f++) {
		FILE *in = fopen(files[f], "r");
		if (in == NULL)
			continue;
		size_t n = fread(text, 1, sizeof text - 1, in);
		fclose(in);
		text[n] = 0;
		for (i = 0; i < 16; i++) {
			unsigned int b;
			if (sscanf(text + 2 * i, "%2x", &b) != 1)
				break;
			id[i] = (uint8_t)b;
		}
		if (i == 16)
			return;
	}
	long host = gethostid();
	for (i = 0; i < 16; i++)
		id[i] = (uint8_t)(host >> (8 * (i % 4)));
}

/* ---- performance counter: the monotonic clock in nanoseconds ---- */

int16_t QueryPerformanceCounter(int64_t *count)
{
	struct timespec ts;
	if (clock_gettime(CLOCK_MONOTONIC, &ts) != 0)
		return 0;
	*count = (int64_t)ts.tv_sec * 1000000000 + ts.tv_nsec;
	return 1;
}

int16_t QueryPerformanceFrequency(int64_t *frequency)
{
	*frequency = 1000000000;
	return 1;
}

/* ---- device ids ---- */

/* 20 bytes mixed from the machine id and the application's data (FNV-1a, one round per 4 bytes). */
int32_t GetDeviceUniqueID(const uint8_t *appData, int32_t cbAppData, int32_t version,
	uint8_t *output, uint32_t *cbOutput)
{
	uint8_t id[16];
	int block, i;

	machine_id(id);
	for (block = 0; block < 5; block++) {
		uint32_t h = 2166136261u ^ (uint32_t)block ^ ((uint32_t)version << 8);
		for (i = 0; i < 16; i++)
			h = (h ^ id[i]) * 16777619u;
		for (i = 0; i < cbAppData; i++)
			h = (h ^ appData[i]) * 16777619u;
		for (i = 0; i < 4; i++)
			output[block * 4 + i] = (uint8_t)(h >> (8 * i));
	}
	*cbOutput = 20;
	return 0;
}

/* DEVICE_ID: size, preset id offset/bytes, platform id offset/bytes, then the two ids
   (the first and second half of the machine id). */
int32_t KernelIoControl(int32_t code, void *inBuf, int32_t inSize, uint8_t *outBuf, int32_t outSize,
	int32_t *bytesReturned)
{
	uint32_t header[5];
	uint8_t id[16];
	const uint32_t needed = sizeof header + 16;

	if (code != IOCTL_DEVICE_ID) {
		errno = ERROR_NOT_SUPPORTED;
		return 0;
	}
	header[0] = needed;
	header[1] = sizeof header;
	header[2] = 8;
	header[3] = sizeof header + 8;
	header[4] = 8;
	if (outBuf == NULL || outSize < (int32_t)needed) {
		if (outBuf != NULL && outSize >= 4)
			memcpy(outBuf, header, 4);
		errno = ERROR_INSUFFICIENT_BUFFER;
		return 0;
	}
	machine_id(id);
	memcpy(outBuf, header, sizeof header);
	memcpy(outBuf + sizeof header, id, 16);
	if (bytesReturned != NULL)
		*bytesReturned = needed;
	return 1;
}

/* ---- memory ---- */

typedef struct {
	uint32_t dwLength, dwMemoryLoad, dwTotalPhys, dwAvailPhys,
		dwTotalPageFile, dwAvailPageFile, dwTotalVirtual, dwAvailVirtual;
} MEMORYSTATUS;

static uint32_t clamp32(unsigned long long v)
{
	return v > 0xFFFFFFFFull ? 0xFFFFFFFFu : (uint32_t)v;
}

/* MemAvailable from /proc/meminfo in bytes, or 0 when it is not there. */
static unsigned long long mem_available(void)
{
	char line[128];
	unsigned long long kb = 0;
	FILE *in = fopen("/proc/meminfo", "r");
	if (in == NULL)
		return 0;
	while (fgets(line, sizeof line, in) != NULL)
		if (sscanf(line, "MemAvailable: %llu kB", &kb) == 1)
			break;
	fclose(in);
	return kb * 1024;
}

void GlobalMemoryStatus(MEMORYSTATUS *ms)
{
	struct sysinfo si;
	unsigned long long total, avail, swap, swapFree;

	memset(ms, 0, sizeof *ms);
	ms->dwLength = sizeof *ms;
	if (sysinfo(&si) != 0)
		return;
	total = (unsigned long long)si.totalram * si.mem_unit;
	avail = mem_available();
	if (avail == 0)
		avail = ((unsigned long long)si.freeram + si.bufferram) * si.mem_unit;
	swap = (unsigned long long)si.totalswap * si.mem_unit;
	swapFree = (unsigned long long)si.freeswap * si.mem_unit;
	ms->dwMemoryLoad = total ? (uint32_t)(100 - avail * 100 / total) : 0;
	ms->dwTotalPhys = clamp32(total);
	ms->dwAvailPhys = clamp32(avail);
	ms->dwTotalPageFile = clamp32(swap);
	ms->dwAvailPageFile = clamp32(swapFree);
	ms->dwTotalVirtual = clamp32(total + swap);
	ms->dwAvailVirtual = clamp32(avail + swapFree);
}

/* ---- power: on AC power, no battery ---- */

typedef struct {
	uint8_t ACLineStatus, BatteryFlag, BatteryLifePercent, Reserved1;
	uint32_t BatteryLifeTime, BatteryFullLifeTime;
	uint8_t Reserved2, BackupBatteryFlag, BackupBatteryLifePercent, Reserved3;
	uint32_t BackupBatteryLifeTime, BackupBatteryFullLifeTime;
} SYSTEM_POWER_STATUS_EX;

uint32_t GetSystemPowerStatusEx(SYSTEM_POWER_STATUS_EX *status, int32_t update)
{
	memset(status, 0, sizeof *status);
	status->ACLineStatus = 1;               /* online */
	status->BatteryFlag = 128;              /* no system battery */
	status->BatteryLifePercent = 255;       /* unknown */
	status->BatteryLifeTime = 0xFFFFFFFFu;
	status->BatteryFullLifeTime = 0xFFFFFFFFu;
	status->BackupBatteryFlag = 128;
	status->BackupBatteryLifePercent = 255;
	status->BackupBatteryLifeTime = 0xFFFFFFFFu;
	status->BackupBatteryFullLifeTime = 0xFFFFFFFFu;
	return 1;
}

/* ---- phone: the call is written to phone.log beside the program ---- */

typedef struct {
	int32_t cbSize;
	int32_t dwFlags;
	const uint16_t *pszDestAddress;
	const uint16_t *pszAppName;
	const uint16_t *pszCalledParty;
	const uint16_t *pszComment;
} PHONEMAKECALLINFO;

/* Writes a UTF-16 string to the file as UTF-8. */
static void put_utf16(FILE *out, const uint16_t *s)
{
	for (; s != NULL && *s; s++) {
		uint32_t c = *s;
		if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000) {
			c = 0x10000 + ((c - 0xD800) << 10) + (s[1] - 0xDC00);
			s++;
		}
		if (c < 0x80)
			fputc((int)c, out);
		else if (c < 0x800)
			fprintf(out, "%c%c", 0xC0 | (c >> 6), 0x80 | (c & 0x3F));
		else if (c < 0x10000)
			fprintf(out, "%c%c%c", 0xE0 | (c >> 12), 0x80 | ((c >> 6) & 0x3F), 0x80 | (c & 0x3F));
		else
			fprintf(out, "%c%c%c%c", 0xF0 | (c >> 18), 0x80 | ((c >> 12) & 0x3F),
				0x80 | ((c >> 6) & 0x3F), 0x80 | (c & 0x3F));
	}
}

int32_t PhoneMakeCall(PHONEMAKECALLINFO *info)
{
	Dl_info self;
	char path[4096];
	char stamp[32];
	time_t now = time(NULL);
	const char *slash;
	FILE *log;

	if (info == NULL || info->pszDestAddress == NULL || !dladdr((void *)PhoneMakeCall, &self)) {
		errno = EINVAL;
		return EINVAL;
	}
	slash = strrchr(self.dli_fname, '/');
	if (slash == NULL)
		snprintf(path, sizeof path, "phone.log");
	else
		snprintf(path, sizeof path, "%.*s/phone.log", (int)(slash - self.dli_fname), self.dli_fname);
	log = fopen(path, "a");
	if (log == NULL)
		return errno;
	strftime(stamp, sizeof stamp, "%Y-%m-%d %H:%M:%S", localtime(&now));
	fprintf(log, "%s %s ", stamp, (info->dwFlags & 2) ? "call (prompt)" : "call");
	put_utf16(log, info->pszDestAddress);
	fputc('\n', log);
	fclose(log);
	return 0;
}

/* ---- connection manager: every connection is connected ---- */

static intptr_t last_handle;

int32_t ConnMgrEstablishConnection(void *info, intptr_t *handle)
{
	*handle = __sync_add_and_fetch(&last_handle, 1);
	return 0;
}

int32_t ConnMgrEstablishConnectionSync(void *info, intptr_t *handle, int32_t timeout, int32_t *status)
{
	*handle = __sync_add_and_fetch(&last_handle, 1);
	*status = CONNMGR_STATUS_CONNECTED;
	return 0;
}

int32_t ConnMgrConnectionStatus(intptr_t handle, int32_t *status)
{
	*status = handle != 0 ? CONNMGR_STATUS_CONNECTED : CONNMGR_STATUS_UNKNOWN;
	return handle != 0 ? 0 : E_FAIL;
}

int32_t ConnMgrReleaseConnection(intptr_t handle, int32_t cache)
{
	return handle != 0 ? 0 : E_FAIL;
}

/* One destination, the Internet ({436EF144-B4FB-4863-A041-8F905A62C572}), for every URL. */
int32_t ConnMgrMapURL(const uint16_t *url, uint8_t guid[16], int32_t *index)
{
	static const uint8_t internet[16] = { 0x44, 0xF1, 0x6E, 0x43, 0xFB, 0xB4, 0x63, 0x48,
		0xA0, 0x41, 0x8F, 0x90, 0x5A, 0x62, 0xC5, 0x72 };
	if (url == NULL || index == NULL || *index != 0)
		return E_FAIL;
	memcpy(guid, internet, 16);
	*index = 1;
	return 0;
}

/* ---- graphics: a copy between device contexts copies nothing here ---- */

int32_t BitBlt(void *hdc, int32_t x, int32_t y, int32_t width, int32_t height, void *hdcSrc,
	int32_t xSrc, int32_t ySrc, int32_t rop)
{
	return 1;
}
