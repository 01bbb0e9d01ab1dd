/* Stand-in for MLink3.dll (src/MLink3/SafeNativeMethods.cs), built with nemo.c: the LX530 board
 * and what only MLink3 has: the library log level and mode, 1-D and 2-D position
 * correction and the positions before correction.
 * Correction: StGetPosition/StGetCount give the corrected position, *_Corr the one before. 1-D: the
 * table pairs command positions with measured motor positions (ascending); the position moves by
 * the measured-minus-command offset, interpolated between points and held past the ends. 2-D: the
 * header names two axes whose positions pick the nearest cell (row from AxisY, column from AxisX)
 * of an offset table. Table files: numbers separated by blanks, commas or semicolons, '#' starts a
 * comment; 1-D: "command motor" pairs; 2-D: AxisX AxisY NumRows NumCols OriginX OriginY PitchX
 * PitchY, then the rows of offsets. */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include "nemo.h"

static const SlotDef lx530[] = {
    { 0, SL_SERVO }, { 1, SL_SERVO }, { 2, SL_SERVO }, { 3, SL_SERVO },
    { 4, SL_NODE, 1, { M_SERVO } },                             /* pulse node: pulse axes 0, 1 */
    { 5, SL_NODE, 2, { M_DOUT, M_DIN } },                       /* DO 0-31, DI 32-63 */
    { 6, SL_NODE, 4, { M_DIO, M_INDEXER, M_AIN, M_AOUT } },     /* DIO 0-15, AI 0-7, AO 0-3 */
};
const BoardDef nemo_boards[] = { { 1, 0x00020001, 0x00040003, 7, lx530 } };   /* firmware 1.2.3.4 */
const int nemo_nboards = 1;

static int logLevel, logMode;

int GnSetLogLevel(int v) { if (v < 0 || v > 4) return E_PARAM; logLevel = v; return 0; }
int GnGetLogLevel(int *v) { *v = logLevel; return 0; }
int GnSetLogMode(int v) { if (v < 0 || v > 3) return E_PARAM; logMode = v; return 0; }
int GnGetLogMode(int *v) { *v = logMode; return 0; }

static double off1(Corr *k, double p)
{
    double (*t)[2] = k->t1;
    int i;
    if (p <= t[0][0]) return t[0][1] - t[0][0];
    for (i = 1; i < k->n1; i++)
        if (p <= t[i][0]) {
            double f = t[i][0] > t[i - 1][0] ? (p - t[i - 1][0]) / (t[i][0] - t[i - 1][0]) : 1;
            return (t[i - 1][1] - t[i - 1][0]) * (1 - f) + (t[i][1] - t[i][0]) * f;
        }
    return t[k->n1 - 1][1] - t[k->n1 - 1][0];
}

static int cell(double p, double o, double pitch, int n)
{
    long i = lround((p - o) / pitch);
    return i < 0 ? 0 : i >= n ? n - 1 : (int)i;
}

double nemo_corr(int d, int a, Slot *s, double pre)
{
    Corr *k = &s->corr;
    Slot *o;
    Axis *X, *Y;
    double v = pre;
    if (k->en1 && k->n1 > 0) v += off1(k, pre);
    if (k->en2 && !nemo_sv(d, k->h2.AxisX, &o, &X) && !nemo_sv(d, k->h2.AxisY, &o, &Y))
        v += k->t2[cell(Y->p, k->h2.OriginY, k->h2.PitchY, k->h2.NumRows)][cell(X->p, k->h2.OriginX, k->h2.PitchX, k->h2.NumCols)];
    return v;
}

/* reads up to max numbers of a table file; -1 when it cannot be read */
static int numbers(const char *file, double *v, int max)
{
    char line[4096], *p, *q;
    int n = 0;
    FILE *f = file ? fopen(file, "r") : 0;
    if (!f) return -1;
    while (n < max && fgets(line, sizeof line, f)) {
        if ((p = strchr(line, '#'))) *p = 0;
        for (p = line; *p; p++) if (*p == ',' || *p == ';') *p = ' ';
        for (p = line; n < max; p = q) {
            v[n] = strtod(p, &q);
            if (q == p) break;
            n++;
        }
    }
    fclose(f);
    return n;
}

static int header(int d, PC2DHeader *h)
{
    Slot *s;
    Axis *x;
    if (h->NumRows < 1 || h->NumRows > 32 || h->NumCols < 1 || h->NumCols > 32 || h->PitchX <= 0 || h->PitchY <= 0) return E_RANGE;
    return nemo_sv(d, h->AxisX, &s, &x) || nemo_sv(d, h->AxisY, &s, &x) ? E_PARAM : 0;
}

/* servo axis a of board d as x; its correction state as k */
#define CX(fn, args, ...) int fn args { Slot *s; Axis *x; int e = nemo_sv(d, a, &s, &x); Corr *k; if (e) return e; k = &s->corr; __VA_ARGS__; return 0; }

int StGetPosition_Corr(int d, int a, int src, double *v)
{
    Slot *s;
    Axis *x;
    int e = nemo_sv(d, a, &s, &x);
    if (!e) *v = src ? x->p + x->fo : x->p;
    return e;
}

int StGetCount_Corr(int d, int a, int src, int *v)
{
    Slot *s;
    Axis *x;
    int e = nemo_sv(d, a, &s, &x);
    if (!e) *v = (int)lround((src ? x->p + x->fo : x->p) / x->ud);
    return e;
}

CX(SxCfg_PosCorr_SetTableSize, (int d, int a, int n), if (n < 0 || n > 256) return E_RANGE; k->n1 = n; if (n < 2) k->en1 = 0)
CX(SxCfg_PosCorr_GetTableSize, (int d, int a, int *n), *n = k->n1)
CX(SxCfg_PosCorr_SetTableData, (int d, int a, int i, double ref, double act), if (i < 0 || i >= k->n1) return E_RANGE; k->t1[i][0] = ref; k->t1[i][1] = act)
CX(SxCfg_PosCorr_GetTableData, (int d, int a, int i, double *ref, double *act), if (i < 0 || i >= k->n1) return E_RANGE; *ref = k->t1[i][0]; *act = k->t1[i][1])
CX(SxCfg_PosCorr_SetEnable, (int d, int a, int en), if (en && k->n1 < 2) return E_PARAM; k->en1 = en != 0)
CX(SxCfg_PosCorr_GetEnable, (int d, int a, int *en), *en = k->en1)
CX(SxCfg_PosCorr_ClearTable, (int d, int a), k->n1 = k->en1 = 0)
CX(SxCfg_PosCorr_SetTableFromFile, (int d, int a, const char *file),
   double v[512];
   int n = numbers(file, v, 512), i;
   if (n < 0) return -16;
   if (n < 4 || n % 2) return E_PARAM;
   for (k->n1 = n / 2, i = 0; i < k->n1; i++) k->t1[i][0] = v[2 * i], k->t1[i][1] = v[2 * i + 1])

CX(SxCfg_PosCorr2D_SetTableHeader, (int d, int a, PC2DHeader h),
   if ((e = header(d, &h))) return e;
   k->h2 = h; k->en2 = 0; memset(k->t2, 0, sizeof k->t2))
CX(SxCfg_PosCorr2D_GetTableHeader, (int d, int a, PC2DHeader *h), *h = k->h2)
CX(SxCfg_PosCorr2D_SetTableData, (int d, int a, int r, int c, float v),
   if (r < 0 || r >= k->h2.NumRows || c < 0 || c >= k->h2.NumCols) return E_RANGE; k->t2[r][c] = v)
CX(SxCfg_PosCorr2D_GetTableData, (int d, int a, int r, int c, float *v),
   if (r < 0 || r >= k->h2.NumRows || c < 0 || c >= k->h2.NumCols) return E_RANGE; *v = k->t2[r][c])
CX(SxCfg_PosCorr2D_SetEnable, (int d, int a, int en), if (en && !k->h2.NumRows) return E_PARAM; k->en2 = en != 0)
CX(SxCfg_PosCorr2D_GetEnable, (int d, int a, int *en), *en = k->en2)
CX(SxCfg_PosCorr2D_Reset, (int d, int a), memset(&k->h2, 0, sizeof k->h2); memset(k->t2, 0, sizeof k->t2); k->en2 = 0)
CX(SxCfg_PosCorr2D_SetTableFromFile, (int d, int a, const char *file),
   double v[8 + 32 * 32];
   PC2DHeader h;
   int n = numbers(file, v, 8 + 32 * 32), i;
   if (n < 0) return -16;
   if (n < 8) return E_PARAM;
   h.AxisX = (int)v[0]; h.AxisY = (int)v[1]; h.NumRows = (int)v[2]; h.NumCols = (int)v[3];
   h.OriginX = v[4]; h.OriginY = v[5]; h.PitchX = v[6]; h.PitchY = v[7];
   if ((e = header(d, &h))) return e;
   if (n != 8 + h.NumRows * h.NumCols) return E_PARAM;
   k->h2 = h; k->en2 = 0;
   for (i = 0; i < h.NumRows * h.NumCols; i++) k->t2[i / h.NumCols][i % h.NumCols] = (float)v[8 + i])
