/* Board model of the DAQ driver stand-ins (CPSD.dll, LX.dll, DX.dll): see daq.h. */
#include <string.h>
#include "daq.h"

board daq_boards[8];

static uint64_t mask(int n) { return n >= 64 ? ~0ULL : (1ULL << n) - 1; }

void daq_list(DaqDevInfo *o, int i)
{
    const board_def *d = &daq_defs[i];
    int inst = 0;
    for (int j = 0; j < i; j++) inst += daq_defs[j].sub == d->sub;
    *o = (DaqDevInfo){ d->sub, inst, d->di, d->dout, d->ad, d->da, d->cnt, d->pg };
}

board *daq_load(int i)
{
    board *b = &daq_boards[i];
    memset(b, 0, sizeof *b);
    b->def = &daq_defs[i];
    b->loaded = 1;
    for (int c = 0; c < MAXCH; c++) { b->lo[c] = -10; b->hi[c] = 10; }
    if (b->def->kind & D_USAGE)                     /* ports past the inputs start as outputs */
        b->usage = (int)(mask((b->def->di + b->def->dout + 7) / 8) & ~mask(b->def->di / 8));
    return b;
}

board *daq_board(void *h)
{
    for (int i = 0; i < daq_ndefs; i++)
        if (h == &daq_boards[i] && daq_boards[i].loaded) return h;
    return 0;
}

int daq_npins(const board *b, int out)
{
    if (b->def->kind & D_USAGE) return b->def->di + b->def->dout;
    return out ? b->def->dout : b->def->di;
}

int daq_pin(const board *b, int ch)
{
    if (ch < 0 || ch >= daq_npins(b, 0)) return -1;
    if ((b->def->kind & D_USAGE) && !(b->usage >> ch / 8 & 1)) return 0;
    return ch < daq_npins(b, 1) ? (int)(b->latch >> ch & 1) : 0;
}

/* one encoder channel: A = DO 3c, B = DO 3c+1, Z = DO 3c+2; modes CW/CCW, step/direction,
   quadrature 1x, 2x, 4x */
static void encode(board *b, int c, uint64_t was, uint64_t now)
{
    int a0 = was >> 3 * c & 1, b0 = was >> (3 * c + 1) & 1, z0 = was >> (3 * c + 2) & 1;
    int a = now >> 3 * c & 1, bb = now >> (3 * c + 1) & 1, z = now >> (3 * c + 2) & 1, m = b->mode[c];
    int d = 0;
    if (a != a0) {
        if (m <= 2) d += a ? (m == 0 || !bb ? 1 : -1) : 0;
        else d += a != bb ? 1 : -1;
    }
    if (bb != b0) {
        if (m == 0) d -= bb;
        else if (m == 4) d += bb == a ? 1 : -1;
    }
    b->count[c] += d;
    if (z && !z0 && b->resetZ[c]) b->count[c] = b->zload[c];
}

void daq_put(board *b, uint64_t v)
{
    uint64_t was = b->latch, rise;
    b->latch = v & mask(daq_npins(b, 1));
    rise = b->latch & ~was;
    for (int c = 0; c < b->def->cnt; c++) {
        if (b->def->kind & D_ENC) encode(b, c, was, b->latch);
        else if (!(rise >> c & 1)) continue;
        else if (!(b->def->kind & D_8254)) b->count[c]++;
        else if (b->pending[c]) { b->count[c] = b->reload[c]; b->pending[c] = 0; }
        else if (--b->count[c] == 0) b->count[c] = b->reload[c];
    }
}

int daq_put_one(board *b, int ch, int on)
{
    if (ch < 0 || ch >= daq_npins(b, 1)) return -1;
    daq_put(b, on ? b->latch | 1ULL << ch : b->latch & ~(1ULL << ch));
    return 0;
}

double daq_ai(const board *b, int ch, float lo, float hi)
{
    double v = ch < b->def->da ? b->ao[ch] : 0;
    return v < lo ? lo : v > hi ? hi : v;
}

int daq_digit(double v, float lo, float hi) { return (int)(v * 65536 / (hi - lo) + (v < 0 ? -0.5 : 0.5)); }

int daq_cnt(const board *b, int ch, int kind) { return ch >= 0 && ch < b->def->cnt && (b->def->kind & kind); }
