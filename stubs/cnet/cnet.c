/* Stand-in for CNet.dll (cmn*, the C-Net serial I/O ring of the LX412 master board): every function
   of src/CNet/SafeNativeMethods.cs, written from its callers (DeviceLoad_CNet, Info_Dev_CNet, the
   ZalmeRex CNet I/O calls, IO/ChInfo_AI/AO). It simulates one master (device 0) with two rings of
   slaves: ring 0 a 32-DI, a 32-DO and a 16/16 DIO slave, ring 1 an 8-channel AI, a 4-channel AO and
   a serial slave (no I/O channels). SlaveInfo.nDevInfo holds the slave type code (CNetSlaveType)
   shifted left by one. Global channels run per kind over the slaves in that order. DO channel n
   drives DI channel n, AO channel n feeds AI channel n. Output logic 1 inverts the driven level,
   input logic 1 inverts the level read. AI range modes: 0 +-10 V, 1 +-5 V, 2 0-10 V, 3 0-5 V; AI
   digits are volts * 65536 / span; an AI reads current as the volts across 250 ohm (mA = 4 * V).
   AO digits are signed, 32768 = 10 V; an AO current of I mA drives I / 4 V.
   cmnGnLoadDevice (re)initialises the ring, but fails with -10000 while a load is in force (the
   caller then reloads with cmnGnReloadDevice). I/O needs the slave's ring started
   (cmnGnStartRingAll); a ring reset clears that ring's outputs and restarts it, a device reset
   clears all outputs, logic and ranges. Errors are the cmnERR_* codes: -10000 not loaded or load
   refused, -10001 unload, -10003 slave info, -10004 channel outside the channel map (AI, AO, logic),
   -10014..-10019 DI/DO calls, -10020 ring start, -10022 ring reset, -10024 device reset. */
#include <string.h>

enum { E_LOAD = -10000, E_UNLOAD = -10001, E_SLAVES = -10003, E_CHMAP = -10004, E_DI_ONE = -10014,
       E_DI_MULTI = -10015, E_DO_PUT_ONE = -10016, E_DO_PUT_MULTI = -10017, E_DO_GET_ONE = -10018,
       E_DO_GET_MULTI = -10019, E_START = -10020, E_RESET_RING = -10022, E_RESET_DEV = -10024 };
enum { DI, DO, AI, AO, KINDS };
#define MAXCH 64

typedef struct { int nDevNumber, nDevInfo; } TCMNSlaveInfo;
typedef struct { int nTotalDevNumber; TCMNSlaveInfo SlaveInfo[128]; } TCMNDevInfo;

/* type code and channels per kind (DI, DO, AI, AO) */
static const struct { int code, ch[KINDS]; } types[] = {
    { 0, { 0, 32 } }, { 1, { 8, 8 } }, { 2, { 16, 16 } }, { 3, { 16 } }, { 4, { 32 } }, { 5, { 0, 16 } },
    { 6, { 0, 24 } }, { 17, { 0, 0, 8 } }, { 24, { 0, 0, 0, 4 } },
};
static const struct { int number, ring, code; } slaves[] = {
    { 0, 0, 4 }, { 1, 0, 0 }, { 2, 0, 2 }, { 64, 1, 17 }, { 65, 1, 24 }, { 66, 1, 47 },
};
#define NSLAVES (int)(sizeof slaves / sizeof slaves[0])
static const double ranges[][2] = { { -10, 10 }, { -5, 5 }, { 0, 10 }, { 0, 5 } };

static int loaded, running[2], count[KINDS], ring[KINDS][MAXCH];
static int latch[MAXCH], dologic[MAXCH], dilogic[MAXCH], airange[MAXCH];
static double ao[MAXCH];

static void init(void)
{
    memset(count, 0, sizeof count);
    memset(running, 0, sizeof running);
    memset(latch, 0, sizeof latch);
    memset(dologic, 0, sizeof dologic);
    memset(dilogic, 0, sizeof dilogic);
    memset(airange, 0, sizeof airange);
    memset(ao, 0, sizeof ao);
    for (int s = 0; s < NSLAVES; s++)
        for (int t = 0; t < (int)(sizeof types / sizeof types[0]); t++)
            if (types[t].code == slaves[s].code)
                for (int k = 0; k < KINDS; k++)
                    for (int c = 0; c < types[t].ch[k]; c++) ring[k][count[k]++] = slaves[s].ring;
    loaded = 1;
}

/* channels ch .. ch+n-1 of a kind exist and their rings run */
static int ok(int kind, int ch, int n)
{
    if (!loaded || ch < 0 || n < 1 || n > 32 || ch + n > count[kind]) return 0;
    for (int c = ch; c < ch + n; c++) if (!running[ring[kind][c]]) return 0;
    return 1;
}

static int di(int ch) { return (ch < count[DO] ? latch[ch] ^ dologic[ch] : 0) ^ dilogic[ch]; }

static void clear_outputs(int r)
{
    for (int c = 0; c < count[DO]; c++) if (r < 0 || ring[DO][c] == r) latch[c] = 0;
    for (int c = 0; c < count[AO]; c++) if (r < 0 || ring[AO][c] == r) ao[c] = 0;
}

int cmnGnLoadDevice(int isReset, int *total)
{
    if (loaded) return E_LOAD;
    init();
    *total = 1;
    return 0;
}

int cmnGnReloadDevice(int isReset, int *total) { init(); *total = 1; return 0; }

int cmnGnUnloadDevice(void)
{
    if (!loaded) return E_UNLOAD;
    loaded = 0;
    return 0;
}

int cmnGnStartRingAll(void)
{
    if (!loaded) return E_START;
    running[0] = running[1] = 1;
    return 0;
}

int cmnGnResetRing(int dev, int r)
{
    if (!loaded || dev != 0 || r < 0 || r > 1) return E_RESET_RING;
    clear_outputs(r);
    running[r] = 1;
    return 0;
}

int cmnGnResetDevice(int dev, int option)
{
    if (!loaded || dev != 0) return E_RESET_DEV;
    clear_outputs(-1);
    memset(dologic, 0, sizeof dologic);
    memset(dilogic, 0, sizeof dilogic);
    memset(airange, 0, sizeof airange);
    return 0;
}

int cmnGnGetSlaveInfoAll(int dev, TCMNDevInfo *info, int *ring0, int *ring1)
{
    if (!loaded || dev != 0) return E_SLAVES;
    info->nTotalDevNumber = NSLAVES;
    *ring0 = *ring1 = 0;
    for (int s = 0; s < NSLAVES; s++) {
        info->SlaveInfo[s] = (TCMNSlaveInfo){ slaves[s].number, slaves[s].code << 1 };
        ++*(slaves[s].ring ? ring1 : ring0);
    }
    return 0;
}

int cmnDiGetOne(int ch, int *state)
{
    if (!ok(DI, ch, 1)) return E_DI_ONE;
    *state = di(ch);
    return 0;
}

int cmnDiGetMulti(int ch, int n, unsigned *states)
{
    if (!ok(DI, ch, n)) return E_DI_MULTI;
    *states = 0;
    for (int c = 0; c < n; c++) *states |= (unsigned)di(ch + c) << c;
    return 0;
}

int cmnDiGetInputLogic(int ch, int *logic)
{
    if (!ok(DI, ch, 1)) return E_CHMAP;
    *logic = dilogic[ch];
    return 0;
}

int cmnDiSetInputLogic(int ch, int logic)
{
    if (!ok(DI, ch, 1) || logic < 0 || logic > 1) return E_CHMAP;
    dilogic[ch] = logic;
    return 0;
}

int cmnDoGetOne(int ch, int *state)
{
    if (!ok(DO, ch, 1)) return E_DO_GET_ONE;
    *state = latch[ch];
    return 0;
}

int cmnDoPutOne(int ch, int state)
{
    if (!ok(DO, ch, 1)) return E_DO_PUT_ONE;
    latch[ch] = state != 0;
    return 0;
}

int cmnDoGetMulti(int ch, int n, unsigned *states)
{
    if (!ok(DO, ch, n)) return E_DO_GET_MULTI;
    *states = 0;
    for (int c = 0; c < n; c++) *states |= (unsigned)latch[ch + c] << c;
    return 0;
}

int cmnDoPutMulti(int ch, int n, unsigned states)
{
    if (!ok(DO, ch, n)) return E_DO_PUT_MULTI;
    for (int c = 0; c < n; c++) latch[ch + c] = states >> c & 1;
    return 0;
}

int cmnDoGetOutputLogic(int ch, int *logic)
{
    if (!ok(DO, ch, 1)) return E_CHMAP;
    *logic = dologic[ch];
    return 0;
}

int cmnDoSetOutputLogic(int ch, int logic)
{
    if (!ok(DO, ch, 1) || logic < 0 || logic > 1) return E_CHMAP;
    dologic[ch] = logic;
    return 0;
}

static double ai(int ch)
{
    double v = ch < count[AO] ? ao[ch] : 0;
    const double *r = ranges[airange[ch]];
    return v < r[0] ? r[0] : v > r[1] ? r[1] : v;
}

int cmnAiGetVoltRangeMode(int ch, int *mode)
{
    if (!ok(AI, ch, 1)) return E_CHMAP;
    *mode = airange[ch];
    return 0;
}

int cmnAiSetVoltRangeMode(int ch, int mode)
{
    if (!ok(AI, ch, 1) || mode < 0 || mode > 3) return E_CHMAP;
    airange[ch] = mode;
    return 0;
}

int cmnAiGetVolt(int ch, double *volt)
{
    if (!ok(AI, ch, 1)) return E_CHMAP;
    *volt = ai(ch);
    return 0;
}

int cmnAiGetCurrent(int ch, double *current)
{
    if (!ok(AI, ch, 1)) return E_CHMAP;
    *current = 4 * ai(ch);
    return 0;
}

int cmnAiGetDigit(int ch, int *digit)
{
    if (!ok(AI, ch, 1)) return E_CHMAP;
    const double *r = ranges[airange[ch]];
    double v = ai(ch) * 65536 / (r[1] - r[0]);
    *digit = (int)(v + (v < 0 ? -0.5 : 0.5));
    return 0;
}

static int ao_out(int ch, double volt)
{
    if (!ok(AO, ch, 1) || volt < -10 || volt > 10) return E_CHMAP;
    ao[ch] = volt;
    return 0;
}

int cmnAoSetVolt(int ch, double volt) { return ao_out(ch, volt); }
int cmnAoSetCurrent(int ch, double current) { return ao_out(ch, current / 4); }
int cmnAoSetDigit(int ch, int digit) { return digit < -32768 || digit > 32767 ? E_CHMAP : ao_out(ch, digit * 10.0 / 32768); }
