/* Stand-in for CPSD.dll (WELREDEX_*, SD and CP boards) and, built with -DLX, for LX.dll (COMILX_*,
   LX DAQ boards): every function of src/CPSD and src/LX SafeNativeMethods.cs, written from their
   callers (DeviceLoad_Daq, the ZalmeRex DAQ I/O calls, IO/ChInfo_AI/AO/CNT). The boards follow the
   model of daq.h. CPSD simulates a CP101 (8254 counters), an SD101 (32-bit counters) and an SD501
   (encoder counters); LX an LX101 and an LX201 (DIO boards with usage, 32-bit counters) and, as
   the driver also sees them, the pulse board LX508 and the C-Net master LX412a, which the DAQ
   loader skips. LoadDevice (re)initialises a board and returns its handle (NULL for none).
   Status results: 0 done, -1 bad handle, -2 bad channel or argument. Value results of a failing
   call: -1 (levels, digits, usage), 0 (bit masks, volts, counts); DA_Out returns FALSE. */
#include "daq.h"

#ifdef LX
#define API(name) COMILX_##name
const board_def daq_defs[] = {
    { 0xA101, 16, 16, 8, 2, 2, D_USAGE | D_CNT32 },     /* LX101 */
    { 0xA508,  8,  8, 0, 0, 0, 0 },                     /* LX508 (PCI_Pulse) */
    { 0xA201, 16, 16, 4, 2, 2, D_USAGE | D_CNT32 },     /* LX201 */
    { 0xA412,  0,  0, 0, 0, 0, 0 },                     /* LX412a (C-Net master) */
};
#else
#define API(name) WELREDEX_##name
const board_def daq_defs[] = {
    { 0xC101,  8,  8, 4, 2, 3, D_8254 },                /* CP101 */
    { 0xB101, 16, 16, 8, 2, 2, D_CNT32 },               /* SD101 */
    { 0xB501,  8,  8, 0, 0, 2, D_ENC },                 /* SD501 */
};
#endif
const int daq_ndefs = sizeof daq_defs / sizeof daq_defs[0];

#define BOARD(fail) board *b = daq_board(h); if (!b) return fail

int API(GetAvailDevList)(DaqDevList *l)
{
    l->nNumDev = daq_ndefs;
    for (int i = 0; i < daq_ndefs; i++) daq_list(&l->DevInfo[i], i);
    return 0;
}

void *API(LoadDevice)(uint16_t sub, int inst)
{
    DaqDevInfo d;
    for (int i = 0; i < daq_ndefs; i++) {
        daq_list(&d, i);
        if (d.wSubSysID == sub && d.nInstance == inst) return daq_load(i);
    }
    return 0;
}

int API(DIO_GetUsage)(void *h) { BOARD(-1); return b->usage; }

int API(DIO_SetUsage)(void *h, int usage)
{
    BOARD(-1);
    if (!(b->def->kind & D_USAGE) || usage < 0 || usage >> (daq_npins(b, 0) + 7) / 8) return -2;
    b->usage = usage;
    return 0;
}

uint32_t API(DI_GetAll)(void *h)
{
    BOARD(0);
    uint32_t v = 0;
    for (int c = 0; c < 32 && c < daq_npins(b, 0); c++) v |= (uint32_t)daq_pin(b, c) << c;
    return v;
}

int API(DI_GetOne)(void *h, int ch) { BOARD(-1); return daq_pin(b, ch); }
uint32_t API(DO_GetAll)(void *h) { BOARD(0); return (uint32_t)b->latch; }

int API(DO_GetOne)(void *h, int ch)
{
    BOARD(-1);
    return ch < 0 || ch >= daq_npins(b, 1) ? -1 : (int)(b->latch >> ch & 1);
}

int API(DO_PutAll)(void *h, uint32_t v) { BOARD(-1); daq_put(b, (b->latch & ~0xFFFFFFFFULL) | v); return 0; }
int API(DO_PutOne)(void *h, int ch, int on) { BOARD(-1); return daq_put_one(b, ch, on) ? -2 : 0; }

int API(AD_SetRange)(void *h, int ch, float lo, float hi)
{
    BOARD(-1);
    if (ch < 0 || ch >= b->def->ad || lo < -10 || hi > 10 || lo >= hi) return -2;
    b->lo[ch] = lo;
    b->hi[ch] = hi;
    return 0;
}

double API(AD_GetVolt)(void *h, int ch)
{
    BOARD(0);
    return ch < 0 || ch >= b->def->ad ? 0 : daq_ai(b, ch, b->lo[ch], b->hi[ch]);
}

int API(AD_GetDigit)(void *h, int ch)
{
    BOARD(-1);
    return ch < 0 || ch >= b->def->ad ? -1 : daq_digit(daq_ai(b, ch, b->lo[ch], b->hi[ch]), b->lo[ch], b->hi[ch]);
}

int API(DA_Out)(void *h, int ch, float v)
{
    BOARD(0);
    if (ch < 0 || ch >= b->def->da || v < -10 || v > 10) return 0;
    b->ao[ch] = v;
    return 1;
}

uint32_t API(ReadCounter32)(void *h, int ch) { BOARD(0); return daq_cnt(b, ch, D_CNT32) ? b->count[ch] : 0; }

int API(ClearCounter32)(void *h, int ch)
{
    BOARD(-1);
    if (!daq_cnt(b, ch, D_CNT32)) return -2;
    b->count[ch] = 0;
    return 0;
}

#ifndef LX
/* 32-channel groups of the DI and DO channels */
uint32_t WELREDEX_DI_GetAllEx(void *h, int g)
{
    BOARD(0);
    uint32_t v = 0;
    for (int c = 0; c < 32 && g >= 0 && 32 * g + c < daq_npins(b, 0); c++) v |= (uint32_t)daq_pin(b, 32 * g + c) << c;
    return v;
}

uint32_t WELREDEX_DO_GetAllEx(void *h, int g) { BOARD(0); return g == 0 || g == 1 ? (uint32_t)(b->latch >> 32 * g) : 0; }

int WELREDEX_DO_PutAllEx(void *h, int g, int v)
{
    BOARD(-1);
    if (g != 0 && g != 1) return -2;
    daq_put(b, (b->latch & ~(0xFFFFFFFFULL << 32 * g)) | (uint64_t)(uint32_t)v << 32 * g);
    return 0;
}

/* 8254: mode 0-5 and a count of 1-65535; the first edge after this loads the count */
int WELREDEX_SetCounter(void *h, int ch, int mode, int option1, int option2, int count)
{
    BOARD(-1);
    if (!daq_cnt(b, ch, D_8254) || mode < 0 || mode > 5 || count < 1 || count > 65535) return -2;
    b->mode[ch] = mode;
    b->count[ch] = b->reload[ch] = count;
    b->pending[ch] = 1;
    return 0;
}

/* the new count takes over when the counter next reloads */
int WELREDEX_LoadCount(void *h, int ch, int value)
{
    BOARD(-1);
    if (!daq_cnt(b, ch, D_8254) || value < 1 || value > 65535) return -2;
    b->reload[ch] = value;
    return 0;
}

uint32_t WELREDEX_ReadCount(void *h, int ch) { BOARD(0); return daq_cnt(b, ch, D_8254) ? b->count[ch] : 0; }

/* input mode 0-4 (CW/CCW, step/direction, quadrature 1x/2x/4x); resetByZ 1 loads the Z value on Z */
int WELREDEX_ENC_Config(void *h, int ch, int inputMode, int resetByZ)
{
    BOARD(-1);
    if (!daq_cnt(b, ch, D_ENC) || inputMode < 0 || inputMode > 4 || resetByZ < 0 || resetByZ > 1) return -2;
    b->mode[ch] = inputMode;
    b->resetZ[ch] = resetByZ;
    return 0;
}

int WELREDEX_ENC_Read(void *h, int ch) { BOARD(0); return daq_cnt(b, ch, D_ENC) ? (int)b->count[ch] : 0; }
int WELREDEX_ENC_ReadZ(void *h, int ch) { BOARD(0); return daq_cnt(b, ch, D_ENC) ? b->zload[ch] : 0; }

int WELREDEX_ENC_Load(void *h, int ch, int value)
{
    BOARD(-1);
    if (!daq_cnt(b, ch, D_ENC)) return -2;
    b->count[ch] = value;
    return 0;
}

int WELREDEX_ENC_LoadZ(void *h, int ch, int value)
{
    BOARD(-1);
    if (!daq_cnt(b, ch, D_ENC)) return -2;
    b->zload[ch] = value;
    return 0;
}
#endif
