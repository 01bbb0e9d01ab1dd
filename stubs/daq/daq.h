/* Board model shared by the DAQ driver stand-ins (CPSD.dll, LX.dll, DX.dll; see sdlx.c and dx.c).
   Each driver lists its boards in daq_defs[]; a board's state is built by the calls only:
   - DO channel n drives DI channel n (a loopback). On a DIO board (D_USAGE) DI and DO share one set
     of pins in 8-channel ports; a usage bit k set makes port k an output that drives its pins, a
     port left as input reads 0 (nothing connected).
   - AO channel n feeds AI channel n; an AI reads the volts clamped to its range, digits are
     volts * 65536 / (range span).
   - Counter channel c counts the rising edges of DO channel c (32-bit up counter, or an 8254 down
     counter whose count register is loaded by the first edge after it is set). An encoder channel c
     (D_ENC) decodes DO 3c (A), 3c+1 (B) and 3c+2 (Z) by its input mode. */
#include <stdint.h>

/* the model stays inside each library: three of them are loaded into one process */
#pragma GCC visibility push(hidden)

#define MAXCH 64
#define MAXCNT 4

enum { D_CNT32 = 1, D_8254 = 2, D_ENC = 4, D_USAGE = 8 };

/* DaqDevInfo / DaqDevList of src/Daq/Daq.Def.cs: 8 x ushort; ushort + 32 entries */
typedef struct { uint16_t wSubSysID, nInstance, nNumDiChan, nNumDoChan, nNumAdChan, nNumDaChan, nNumCntrChan, nNumPgChan; } DaqDevInfo;
typedef struct { uint16_t nNumDev; DaqDevInfo DevInfo[32]; } DaqDevList;

typedef struct { uint16_t sub; int di, dout, ad, da, cnt, kind, pg; } board_def;

typedef struct {
    const board_def *def;
    int loaded;
    uint64_t latch;                 /* DO channel n = bit n */
    int usage;                      /* DIO usage, bit k = port k is an output */
    float lo[MAXCH], hi[MAXCH];     /* AI range per channel */
    int range;                      /* AI range code of the whole board (DX) */
    double ao[MAXCH];
    uint32_t count[MAXCNT], reload[MAXCNT];
    int pending[MAXCNT], mode[MAXCNT], resetZ[MAXCNT], zload[MAXCNT], filter[MAXCNT], inverse[MAXCNT];
} board;

extern const board_def daq_defs[];
extern const int daq_ndefs;
extern board daq_boards[];

void daq_list(DaqDevInfo *out, int i);              /* fill entry i (instance = earlier boards of its code) */
board *daq_load(int i);                             /* (re)initialise board i */
board *daq_board(void *h);                          /* loaded board of a handle, or NULL */
int daq_npins(const board *b, int out);             /* DI (out 0) or DO (out 1) channels */
int daq_pin(const board *b, int ch);                /* DI channel level, -1 for a bad channel */
void daq_put(board *b, uint64_t latch);             /* new DO latch: counts the edges */
int daq_put_one(board *b, int ch, int on);          /* 0, or -1 for a bad channel */
double daq_ai(const board *b, int ch, float lo, float hi);
int daq_digit(double v, float lo, float hi);
int daq_cnt(const board *b, int ch, int kind);      /* channel ch is a counter of that kind */

#pragma GCC visibility pop
