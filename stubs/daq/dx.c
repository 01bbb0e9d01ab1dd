/* Stand-in for DX.dll (DX_*, the DX DAQ boards): every function of src/DX/SafeNativeMethods.cs,
   written from its callers (DeviceLoad_Daq, the ZalmeRex DAQ I/O calls, IO/ChInfo_AI/AO/CNT/PG).
   It simulates one DX101 board on the model of daq.h, with 32-bit counters (and their input
   filter) and two pulse generators. DX_GnLoadDevice (re)initialises the boards and returns one
   handle for them all; each DX_GnGetDevInfo then gives the next board's info. The AI range is one
   code for the board: 0 +-10 V, 1 +-5 V, 2 0-10 V, 3 0-5 V. The pulse generators keep their
   power-on set-up (1 kHz, 50 % duty, continuous) and stay idle, as no call configures or starts
   them; their output inversion is settable. Results: 0 done, -1 bad handle, -2 bad channel,
   -3 bad argument, -4 no further board. */
#include "daq.h"

#define NPG 2

const board_def daq_defs[] = {
    { 0xF101, 16, 16, 4, 2, 2, D_CNT32, NPG },          /* DX101 */
};
const int daq_ndefs = sizeof daq_defs / sizeof daq_defs[0];

static const float ranges[][2] = { { -10, 10 }, { -5, 5 }, { 0, 10 }, { 0, 5 } };
static int next;

#define BOARD board *b = daq_board(h); if (!b) return -1
#define CHECK(ok, err) if (!(ok)) return err

int DX_GnLoadDevice(int *numDevices, void **h)
{
    for (int i = 0; i < daq_ndefs; i++) daq_load(i);
    next = 0;
    *numDevices = daq_ndefs;
    *h = &daq_boards[0];
    return 0;
}

int DX_GnGetDevInfo(void *h, DaqDevInfo *info)
{
    BOARD;
    CHECK(next < daq_ndefs, -4);
    daq_list(info, next++);
    return 0;
}

int DX_DioGetUsage(void *h, int *usage) { BOARD; *usage = b->usage; return 0; }

int DX_DiGetAll(void *h, int *states)
{
    BOARD;
    *states = 0;
    for (int c = 0; c < 32 && c < daq_npins(b, 0); c++) *states |= (int)((unsigned)daq_pin(b, c) << c);
    return 0;
}

int DX_DiGetOne(void *h, int ch, int *state)
{
    BOARD;
    CHECK(daq_pin(b, ch) >= 0, -2);
    *state = daq_pin(b, ch);
    return 0;
}

int DX_DoGetAll(void *h, int *states) { BOARD; *states = (int)b->latch; return 0; }

int DX_DoGetOne(void *h, int ch, int *state)
{
    BOARD;
    CHECK(ch >= 0 && ch < daq_npins(b, 1), -2);
    *state = b->latch >> ch & 1;
    return 0;
}

int DX_DoPutAll(void *h, int states) { BOARD; daq_put(b, (uint32_t)states); return 0; }
int DX_DoPutOne(void *h, int ch, int state) { BOARD; return daq_put_one(b, ch, state) ? -2 : 0; }

int DX_AdGetRange(void *h, int *rangeMode) { BOARD; *rangeMode = b->range; return 0; }

int DX_AdSetRange(void *h, int rangeMode)
{
    BOARD;
    CHECK(rangeMode >= 0 && rangeMode < 4, -3);
    b->range = rangeMode;
    return 0;
}

int DX_AdGetVolt(void *h, int ch, double *volt)
{
    BOARD;
    CHECK(ch >= 0 && ch < b->def->ad, -2);
    *volt = daq_ai(b, ch, ranges[b->range][0], ranges[b->range][1]);
    return 0;
}

int DX_AdGetDigit(void *h, int ch, int *digit)
{
    BOARD;
    CHECK(ch >= 0 && ch < b->def->ad, -2);
    *digit = daq_digit(daq_ai(b, ch, ranges[b->range][0], ranges[b->range][1]), ranges[b->range][0], ranges[b->range][1]);
    return 0;
}

int DX_DaOut(void *h, int ch, double volt)
{
    BOARD;
    CHECK(ch >= 0 && ch < b->def->da, -2);
    CHECK(volt >= -10 && volt <= 10, -3);
    b->ao[ch] = volt;
    return 0;
}

int DX_CntGetCount(void *h, int ch, int *count)
{
    BOARD;
    CHECK(daq_cnt(b, ch, D_CNT32), -2);
    *count = (int)b->count[ch];
    return 0;
}

int DX_CntClear(void *h, int ch)
{
    BOARD;
    CHECK(daq_cnt(b, ch, D_CNT32), -2);
    b->count[ch] = 0;
    return 0;
}

/* input filter in Hz, 0 = off, up to 10 MHz */
int DX_CntGetFilter(void *h, int ch, int *filterFreq)
{
    BOARD;
    CHECK(daq_cnt(b, ch, D_CNT32), -2);
    *filterFreq = b->filter[ch];
    return 0;
}

int DX_CntSetFilter(void *h, int ch, int filterFreq)
{
    BOARD;
    CHECK(daq_cnt(b, ch, D_CNT32), -2);
    CHECK(filterFreq >= 0 && filterFreq <= 10000000, -3);
    b->filter[ch] = filterFreq;
    return 0;
}

int DX_PgGetConfig(void *h, int ch, double *frequency, int *duty, int *number)
{
    BOARD;
    CHECK(ch >= 0 && ch < NPG, -2);
    *frequency = 1000;
    *duty = 50;
    *number = 0;
    return 0;
}

int DX_PgGetInverse(void *h, int ch, int *inverse)
{
    BOARD;
    CHECK(ch >= 0 && ch < NPG, -2);
    *inverse = b->inverse[ch];
    return 0;
}

int DX_PgSetInverse(void *h, int ch, int inverse)
{
    BOARD;
    CHECK(ch >= 0 && ch < NPG, -2);
    CHECK(inverse == 0 || inverse == 1, -3);
    b->inverse[ch] = inverse;
    return 0;
}

int DX_PgIsActive(void *h, int ch, int *status)
{
    BOARD;
    CHECK(ch >= 0 && ch < NPG, -2);
    *status = 0;
    return 0;
}
