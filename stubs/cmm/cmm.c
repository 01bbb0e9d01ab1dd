/* Stand-in for Cmmsdk.dll, the PCI pulse motion driver: every function that
   ElvaVia.CMM.SafeNativeMethods (src/CMM/SafeNativeMethods.cs) declares, with its struct layouts.
   It simulates two boards: an LX508 pulse motion board (8 axes, global axes 0-7, with 32 DI and
   32 DO on board, global channels 0-31) and an SD404 DIO board (32 DI and 32 DO, channels 32-63).
   The DIO enumeration lists the SD404 first, as DeviceLoad_Pulse expects of stand-alone cards.

   Model. Positions are in user units, speeds in units/s. A move runs in real time at the axis
   speed (work speed x speed ratio %), straight from start to target; blocking forms wait for the
   end. Counts are positions / unit distance; the feedback counter follows the command through the
   in/out ratio and the input-reverse flag. A ring counter wraps its count into [0, max). Each
   board output DO n is wired back to input DI n (a loopback plug), so an input reads the output
   level through both logics. The motion inputs (ALM, EL, ORG, EZ, SD) are left open: they read
   active exactly when their logic is B, and an active ALM or EL refuses motion. Homing travels to
   the origin (command position 0) plus the home offset, then clears positions by the clear mode.
   The master of a slave axis is the axis before it (axis 0: the last axis); the slave copies the
   master's travel. Motion commands for the axes of a recording list are queued, and run one after
   the other once the list is started. Error codes are the reason codes of Log.GetErrorString_Pulse. */
#include <math.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#define NAX 8      /* axes of the LX508 */
#define NCH 64     /* global DI and DO channels: 0-31 LX508, 32-63 SD404 */
#define NMAP 8     /* interpolation maps */
#define NLM 4      /* list-motion indexes */
#define NQ 256     /* queued items per list */
#define NMIO 26    /* cmMioProp values */

enum { E_DIV0 = -400, E_HANDLE = -1020, E_PARAM = -1101, E_CHAN = -1105, E_SLIM_P = -5002,
       E_SLIM_N = -5003, E_EL_P = -5007, E_EL_N = -5008, E_ALM = -5009, E_EMG = -5020,
       E_MASTER = -5110, E_SPDOVER = -5130, E_SPD = -5140, E_IXMAP = -5150, E_LMMAP = -5160,
       E_RUNNING = -5170, E_ARC = -5190, E_LMX = -5300 };
/* cmmStReadMotionState values */
enum { MS_STOP, MS_RUN, MS_HOME, MS_SLAVE, MS_ERRSTOP };
/* bits of the cmmStReadMioStatuses word (the library shows bits 0-4 and 13) */
enum { IO_ALM, IO_PEL, IO_NEL, IO_ORG, IO_EZ, IO_INP, IO_SD, IO_EMG, IO_SVON = 13 };
/* cmMioProp values used here */
enum { ALM_LOGIC = 0, EL_LOGIC = 4, EZ_LOGIC = 8, INP_EN = 9, INP_LOGIC = 10, ORG_LOGIC = 13,
       SD_EN = 14, SD_LOGIC = 15 };
/* queued/submitted motion command kinds */
enum { C_REL, C_ABS, C_ARCA, C_ARCATO, C_ARCP, C_ARCPTO, C_ARC3P, C_ARC3PTO };

typedef struct { unsigned deviceID; int numAxes, iniAxis; } TMotDevInfo;
typedef struct { int numDevs; TMotDevInfo Dev[16]; } TMotDevEnum;
typedef struct { unsigned deviceID; int bMotionDevice, diNum, diIniChan, doNum, doIniChan; } TDioDevInfo;
typedef struct { int numDevs; TDioDevInfo Dev[16]; } TDioDevEnum;

static const struct { unsigned id; int axes, diNum, diIni, doNum, doIni; } boards[] = {
    { 0xB4045032, 0, 32, 32, 32, 32 },   /* SD404 DIO board */
    { 0xA5085032, NAX, 32, 0, 32, 0 },   /* LX508 motion board */
};
#define NBOARD (int)(sizeof boards / sizeof boards[0])

typedef struct {
    double cmd, fbOfs;                  /* command position; feedback = +-cmd + fbOfs */
    double p0, p1, t0, dur, vel; int jog; /* running segment (jog: direction, no end) */
    int state, err, servo, homeOk;
    int spdMode; double work, acc, dec, ini, max, ratio;
    double unitDist, unitSpeed, ioRatio, rdp;
    int ctrl, inMode, inRev, outMode, filter, filterAB[2], mio[NMIO];
    int slEn; double slN, slP;
    int ringEn[2]; double ringMax[2];
    int syncMode, syncRef, syncCond;
    int homeMode, ezCount, posClr; double escDist, homeOfs;
    int hMode; double hWork, hAcc, hDec, hRev;
    int slave, slaveInv; double msBase, msMasterBase;
} Axis;

typedef struct { int kind, map, n, ax[NAX], id; double v[NAX]; } Cmd;
typedef struct { int mask, rec, run, x, nextId, curId, n, head; Cmd q[NQ]; } List;
typedef struct { int mask, isVec, mode; double work, acc, dec; } Map;

static int loaded, emg, spdChk, spdChkIv;
static Axis ax[NAX];
static Map maps[NMAP];
static List lists[NLM];
static int doSt[NCH], doLg[NCH], diLg[NCH];

static double now(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec + ts.tv_nsec * 1e-9;
}

static void init(void)
{
    memset(ax, 0, sizeof ax); memset(maps, 0, sizeof maps); memset(lists, 0, sizeof lists);
    memset(doSt, 0, sizeof doSt); memset(doLg, 0, sizeof doLg); memset(diLg, 0, sizeof diLg);
    emg = spdChk = spdChkIv = 0;
    for (int i = 0; i < NAX; i++) {
        Axis *a = &ax[i];
        a->work = 10000; a->acc = a->dec = 100000; a->max = 6553500; a->ratio = 100;
        a->unitDist = a->unitSpeed = a->ioRatio = 1;
        a->ringMax[0] = a->ringMax[1] = 100000;
        a->syncRef = (i + NAX - 1) % NAX;
        a->hWork = 5000; a->hAcc = a->hDec = 50000; a->hRev = 1000;
    }
    for (int m = 0; m < NMAP; m++) { maps[m].isVec = 1; maps[m].work = 10000; maps[m].acc = maps[m].dec = 100000; }
}

static int busy(const Axis *a) { return a->state == MS_RUN || a->state == MS_HOME; }
static int master(int i) { return (i + NAX - 1) % NAX; }
static double fb(const Axis *a) { return (a->inRev ? -a->cmd : a->cmd) + a->fbOfs; }
static double unit(const Axis *a, int src) { return src ? a->unitDist / a->ioRatio : a->unitDist; }
static double speed(const Axis *a) { return a->work * a->ratio / 100; }

static int mio(int i)
{
    Axis *a = &ax[i]; int *m = a->mio;
    int inp = m[INP_EN] && ((a->servo && !busy(a)) != m[INP_LOGIC]);
    return m[ALM_LOGIC] << IO_ALM | m[EL_LOGIC] << IO_PEL | m[EL_LOGIC] << IO_NEL
         | m[ORG_LOGIC] << IO_ORG | m[EZ_LOGIC] << IO_EZ | inp << IO_INP
         | (m[SD_EN] && m[SD_LOGIC]) << IO_SD | emg << IO_EMG | a->servo << IO_SVON;
}

/* position as read back: source 0 command, 1 feedback; a ring counter wraps its count */
static double rdpos(const Axis *a, int src)
{
    double p = src ? fb(a) : a->cmd, u = unit(a, src);
    if (a->ringEn[src] && a->ringMax[src] > 0) {
        double c = fmod(p / u, a->ringMax[src]);
        p = (c < 0 ? c + a->ringMax[src] : c) * u;
    }
    return p;
}

static void halt(Axis *a, int err)
{
    a->jog = 0; a->err = err;
    a->state = err ? MS_ERRSTOP : MS_STOP;
}

static void advance(Axis *a, double t)
{
    double el = t - a->t0;
    if (!busy(a)) return;
    if (a->jog) {
        a->cmd = a->p0 + a->jog * a->vel * el;
        if (a->slEn && a->jog > 0 && a->cmd > a->slP) { a->cmd = a->slP; halt(a, E_SLIM_P); }
        if (a->slEn && a->jog < 0 && a->cmd < a->slN) { a->cmd = a->slN; halt(a, E_SLIM_N); }
        return;
    }
    if (el < a->dur) { a->cmd = a->p0 + (a->p1 - a->p0) * el / a->dur; return; }
    a->cmd = a->p1;
    if (a->state == MS_HOME) {
        double f = fb(a);
        if (a->posClr == 0 || a->posClr == 1) { a->cmd = 0; a->fbOfs = f; }
        if (a->posClr == 0 || a->posClr == 2) a->fbOfs = -(a->inRev ? -a->cmd : a->cmd);
        a->homeOk = 1;
    }
    halt(a, a->err);
}

static int exec(Cmd *c);

/* brings every axis, slave and running list up to the present */
static void tick(void)
{
    double t = now();
    for (int i = 0; i < NAX; i++) advance(&ax[i], t);
    for (int i = 0; i < NAX; i++)
        if (ax[i].slave) ax[i].cmd = ax[i].msBase + (ax[i].slaveInv ? -1 : 1) * (ax[master(i)].cmd - ax[i].msMasterBase);
    for (int l = 0; l < NLM; l++) {
        List *L = &lists[l]; int idle = 1;
        if (!L->run) continue;
        for (int i = 0; i < NAX; i++) if (L->mask >> i & 1 && busy(&ax[i])) idle = 0;
        if (!idle) continue;
        if (L->head < L->n) { L->curId = L->q[L->head].id; if (exec(&L->q[L->head++])) L->run = 0; }
        else if (!L->rec) L->run = 0;
    }
}

static void wait_axes(int mask)
{
    for (;;) {
        int b = 0;
        tick();
        for (int i = 0; i < NAX; i++) if (mask >> i & 1 && busy(&ax[i])) b = 1;
        if (!b) return;
        usleep(1000);
    }
}

/* may axis i start a motion in direction dir? */
static int check(int i, double dir)
{
    int w = mio(i);
    if (emg) return E_EMG;
    if (busy(&ax[i]) || ax[i].slave) return E_RUNNING;
    if (w >> IO_ALM & 1) return E_ALM;
    if (dir > 0 && w >> IO_PEL & 1) return E_EL_P;
    if (dir < 0 && w >> IO_NEL & 1) return E_EL_N;
    return 0;
}

/* starts a segment to tgt lasting dur s; soft limits shorten it and mark the stop abnormal */
static void go(int i, double tgt, double dur, int state)
{
    Axis *a = &ax[i];
    double d = fabs(tgt - a->cmd), lim = tgt;
    a->err = 0;
    if (state == MS_RUN && a->slEn && tgt > a->slP) { lim = a->slP; a->err = E_SLIM_P; }
    if (state == MS_RUN && a->slEn && tgt < a->slN) { lim = a->slN; a->err = E_SLIM_N; }
    a->p0 = a->cmd; a->p1 = lim; a->t0 = now(); a->jog = 0; a->state = state;
    a->dur = d > 0 ? dur * fabs(lim - a->cmd) / d : 0;
    a->vel = a->dur > 0 ? fabs(a->p1 - a->p0) / a->dur : 0;
}

/* end point and path length of an arc on the first two mapped axes (x0, y0 = start) */
static int arc(Cmd *c, double x0, double y0, double *ex, double *ey, double *len)
{
    double *v = c->v, cx, cy, sweep, r, a0, sgn = 1;
    int rel = c->kind == C_ARCA || c->kind == C_ARCP || c->kind == C_ARC3P;
    double ox = rel ? x0 : 0, oy = rel ? y0 : 0;
    if (c->kind == C_ARCA || c->kind == C_ARCATO) {
        cx = ox + v[0]; cy = oy + v[1]; sweep = v[2] * M_PI / 180;
    } else if (c->kind == C_ARCP || c->kind == C_ARCPTO) {
        double x1 = ox + v[2], y1 = oy + v[3];
        cx = ox + v[0]; cy = oy + v[1];
        if (fabs(hypot(x1 - cx, y1 - cy) - hypot(x0 - cx, y0 - cy)) > 1e-6 * (1 + hypot(x0 - cx, y0 - cy))) return E_ARC;
        sweep = fmod(atan2(y1 - cy, x1 - cx) - atan2(y0 - cy, x0 - cx) + 4 * M_PI, 2 * M_PI);
        if (sweep == 0) sweep = 2 * M_PI;             /* same point: a full circle */
        if ((int)v[4] == 0) sweep = sweep == 2 * M_PI ? -sweep : sweep - 2 * M_PI; /* 0 = CW, 1 = CCW */
    } else {
        double x2 = ox + v[0], y2 = oy + v[1], x3 = ox + v[2], y3 = oy + v[3];
        double d = 2 * ((x2 - x0) * (y3 - y0) - (y2 - y0) * (x3 - x0)), s2, s3;
        if (fabs(d) < 1e-12) return E_ARC;
        s2 = (x2 - x0) * (x2 - x0) + (y2 - y0) * (y2 - y0); s3 = (x3 - x0) * (x3 - x0) + (y3 - y0) * (y3 - y0);
        cx = x0 + ((y3 - y0) * s2 - (y2 - y0) * s3) / d;
        cy = y0 + ((x2 - x0) * s3 - (x3 - x0) * s2) / d;
        if (d < 0) sgn = -1;                         /* P1 -> P2 -> P3 turns clockwise */
        sweep = fmod(sgn * (atan2(y3 - cy, x3 - cx) - atan2(y0 - cy, x0 - cx)) + 4 * M_PI, 2 * M_PI);
        if (v[4] != 0) sweep = fabs(v[4]) * M_PI / 180; /* endAngle 0: end at P3 */
        sweep *= sgn;
    }
    r = hypot(x0 - cx, y0 - cy);
    if (r == 0) return E_ARC;
    a0 = atan2(y0 - cy, x0 - cx);
    *ex = cx + r * cos(a0 + sweep); *ey = cy + r * sin(a0 + sweep); *len = r * fabs(sweep);
    return 0;
}

static int exec(Cmd *c)
{
    double tgt[NAX], dur[NAX], len = 0, big = 0;
    int k, e;
    for (k = 0; k < c->n; k++) tgt[k] = c->kind == C_ABS ? c->v[k] : ax[c->ax[k]].cmd + (c->kind == C_REL ? c->v[k] : 0);
    if (c->kind > C_ABS) {
        if (c->n < 2) return E_IXMAP;
        if ((e = arc(c, tgt[0], tgt[1], &tgt[0], &tgt[1], &len))) return e;
    }
    for (k = 0; k < c->n; k++) {
        double d = fabs(tgt[k] - ax[c->ax[k]].cmd), v = speed(&ax[c->ax[k]]);
        if (c->kind <= C_ABS) len = hypot(len, d);
        if (d > big) big = d;
        if (c->map < 0 && v <= 0) return E_SPD;
        dur[k] = c->map < 0 ? d / v : 0;
    }
    if (c->map >= 0) {                 /* interpolation: all axes share the time of the path */
        Map *m = &maps[c->map];
        if (m->work <= 0) return E_SPD;
        for (k = 0; k < c->n; k++) dur[k] = (m->isVec ? len : big) / m->work;
    }
    for (k = 0; k < c->n; k++) if ((e = check(c->ax[k], tgt[k] - ax[c->ax[k]].cmd))) return e;
    for (k = 0; k < c->n; k++) go(c->ax[k], tgt[k], dur[k], MS_RUN);
    return 0;
}

/* runs a motion command, or queues it when a recording list holds one of its axes */
static int submit(Cmd *c, int blocking)
{
    int mask = 0, e;
    for (int k = 0; k < c->n; k++) mask |= 1 << c->ax[k];
    for (int l = 0; l < NLM; l++) {
        List *L = &lists[l];
        if (!L->rec || !(L->mask & mask)) continue;
        if (L->n == NQ) return E_LMX;
        c->id = L->nextId++;
        L->q[L->n++] = *c;
        return 0;
    }
    if ((e = exec(c)) || !blocking) return e;
    wait_axes(mask);
    for (int k = 0; k < c->n; k++) if (ax[c->ax[k]].err) return ax[c->ax[k]].err;
    return 0;
}

#define LOADED() tick(); if (!loaded) return E_HANDLE
#define AX(i) Axis *a; LOADED(); if ((unsigned)(i) >= NAX) return E_PARAM; a = &ax[i]
#define MAP(m) Map *M; LOADED(); if ((unsigned)(m) >= NMAP) return E_PARAM; M = &maps[m]
#define LM(l) List *L; LOADED(); if ((unsigned)(l) >= NLM) return E_PARAM; L = &lists[l]
#define CH(c) LOADED(); if ((unsigned)(c) >= NCH) return E_CHAN
#define CHS(c, n) LOADED(); if (c < 0 || n < 1 || n > 32 || c + n > NCH) return E_CHAN
#define GS(get, set, T, f) \
    int get(int i, T *v) { AX(i); *v = a->f; return 0; } \
    int set(int i, T v) { AX(i); a->f = v; return 0; }

/* ---- general ---- */
int cmmGnDeviceLoad(int isReset, int *numAxes)
{
    init(); loaded = 1;
    *numAxes = 0;
    for (int b = 0; b < NBOARD; b++) *numAxes += boards[b].axes;
    return 0;
}
int cmmGnDeviceReset(void) { LOADED(); init(); return 0; }
int cmmGnDeviceUnload(void) { LOADED(); loaded = 0; return 0; }
int cmmGnGetEmergency(int *on) { LOADED(); *on = emg; return 0; }
int cmmGnSetEmergency(int on, int isDecStop)
{
    LOADED();
    emg = on != 0;
    if (emg) for (int i = 0; i < NAX; i++) if (busy(&ax[i])) halt(&ax[i], E_EMG);
    return 0;
}
int cmmGnGetServoOn(int i, int *on) { AX(i); *on = a->servo; return 0; }
int cmmGnSetServoOn(int i, int on) { AX(i); a->servo = on != 0; return 0; }
int cmmGnSetAlarmRes(int i, int on)
{
    AX(i);
    if (on && a->state == MS_ERRSTOP) halt(a, 0);   /* the reset pulse clears an abnormal stop */
    return 0;
}
/* the stand-in's codes are plain reason codes already */
int cmmErrParseReason(int code) { return code; }

int cmmAdvEnumMotDevices(TMotDevEnum *l)
{
    int n = 0, ini = 0;
    LOADED();
    memset(l, 0, sizeof *l);
    for (int b = 0; b < NBOARD; b++) if (boards[b].axes) {
        l->Dev[n].deviceID = boards[b].id; l->Dev[n].numAxes = boards[b].axes; l->Dev[n++].iniAxis = ini;
        ini += boards[b].axes;
    }
    l->numDevs = n;
    return 0;
}
int cmmAdvEnumDioDevices(TDioDevEnum *l)
{
    LOADED();
    memset(l, 0, sizeof *l);
    for (int b = 0; b < NBOARD; b++) {
        TDioDevInfo *d = &l->Dev[b];
        d->deviceID = boards[b].id; d->bMotionDevice = boards[b].axes > 0;
        d->diNum = boards[b].diNum; d->diIniChan = boards[b].diIni;
        d->doNum = boards[b].doNum; d->doIniChan = boards[b].doIni;
    }
    l->numDevs = NBOARD;
    return 0;
}

/* ---- configuration ---- */
int cmmCfgGetActSpdCheck(int *en, int *iv) { LOADED(); *en = spdChk; *iv = spdChkIv; return 0; }
int cmmCfgSetActSpdCheck(int en, int iv) { LOADED(); spdChk = en; spdChkIv = iv; return 0; }
GS(cmmCfgGetCtrlMode, cmmCfgSetCtrlMode, int, ctrl)
GS(cmmCfgGetFilter, cmmCfgSetFilter, int, filter)
GS(cmmCfgGetOutMode, cmmCfgSetOutMode, int, outMode)
GS(cmmCfgGetUnitSpeed, cmmCfgSetUnitSpeed, double, unitSpeed)
GS(cmmSxOptGetIniSpeed, cmmSxOptSetIniSpeed, double, ini)
GS(cmmSxOptGetRdpOffset, cmmSxOptSetRdpOffset, double, rdp)
int cmmCfgGetFilterAB(int i, int t, int *en) { AX(i); if ((unsigned)t > 1) return E_PARAM; *en = a->filterAB[t]; return 0; }
int cmmCfgSetFilterAB(int i, int t, int en) { AX(i); if ((unsigned)t > 1) return E_PARAM; a->filterAB[t] = en; return 0; }
int cmmCfgGetInMode(int i, int *m, int *rev) { AX(i); *m = a->inMode; *rev = a->inRev; return 0; }
int cmmCfgSetInMode(int i, int m, int rev)
{
    AX(i);
    double f = fb(a);
    a->inMode = m; a->inRev = rev != 0;
    a->fbOfs = f - (a->inRev ? -a->cmd : a->cmd);   /* the counter keeps its value */
    return 0;
}
int cmmCfgGetInOutRatio(int i, double *r) { AX(i); *r = a->ioRatio; return 0; }
int cmmCfgSetInOutRatio(int i, double r) { AX(i); if (r <= 0) return E_PARAM; a->ioRatio = r; return 0; }
int cmmCfgGetMioProperty(int i, int p, int *v) { AX(i); if ((unsigned)p >= NMIO) return E_PARAM; *v = a->mio[p]; return 0; }
int cmmCfgSetMioProperty(int i, int p, int v) { AX(i); if ((unsigned)p >= NMIO) return E_PARAM; a->mio[p] = v; return 0; }
int cmmCfgGetRingCntr(int i, int t, int *en, double *max)
{
    AX(i);
    if ((unsigned)t > 1) return E_PARAM;
    *en = a->ringEn[t]; *max = a->ringMax[t];
    return 0;
}
int cmmCfgSetRingCntr(int i, int t, int en, double max)
{
    AX(i);
    if ((unsigned)t > 1 || max <= 0) return E_PARAM;
    a->ringEn[t] = en; a->ringMax[t] = max;
    return 0;
}
int cmmCfgGetSoftLimit(int i, int *en, double *n, double *p) { AX(i); *en = a->slEn; *n = a->slN; *p = a->slP; return 0; }
int cmmCfgSetSoftLimit(int i, int en, double n, double p) { AX(i); a->slEn = en; a->slN = n; a->slP = p; return 0; }
int cmmCfgGetSpeedPattern(int i, int *m, double *w, double *ac, double *dc)
{
    AX(i);
    *m = a->spdMode; *w = a->work; *ac = a->acc; *dc = a->dec;
    return 0;
}
int cmmCfgSetSpeedPattern(int i, int m, double w, double ac, double dc)
{
    AX(i);
    if (w <= 0 || ac <= 0 || dc <= 0) return E_SPD;
    if (w > a->max) return E_SPDOVER;
    a->spdMode = m; a->work = w; a->acc = ac; a->dec = dc;
    return 0;
}
/* the _T forms give acceleration and deceleration as times in ms to reach the work speed */
int cmmCfgGetSpeedPattern_T(int i, int *m, double *w, double *act, double *dct)
{
    AX(i);
    *m = a->spdMode; *w = a->work; *act = a->work * 1000 / a->acc; *dct = a->work * 1000 / a->dec;
    return 0;
}
int cmmCfgSetSpeedPattern_T(int i, int m, double w, double act, double dct)
{
    if (act <= 0 || dct <= 0) { LOADED(); return E_SPD; }
    return cmmCfgSetSpeedPattern(i, m, w, w * 1000 / act, w * 1000 / dct);
}
int cmmCfgGetSpeedRange(int i, double *min, double *max) { AX(i); *min = a->max / 65535; *max = a->max; return 0; }
int cmmCfgSetSpeedRange(int i, double max) { AX(i); if (max <= 0) return E_PARAM; a->max = max; return 0; }
int cmmCfgGetUnitDist(int i, double *u) { AX(i); *u = a->unitDist; return 0; }
int cmmCfgSetUnitDist(int i, double u) { AX(i); if (u == 0) return E_DIV0; a->unitDist = u; return 0; }

/* ---- home ---- */
int cmmHomeGetConfig(int i, int *m, int *ez, double *esc, double *ofs)
{
    AX(i);
    *m = a->homeMode; *ez = a->ezCount; *esc = a->escDist; *ofs = a->homeOfs;
    return 0;
}
int cmmHomeSetConfig(int i, int m, int ez, double esc, double ofs)
{
    AX(i);
    a->homeMode = m; a->ezCount = ez; a->escDist = esc; a->homeOfs = ofs;
    return 0;
}
int cmmHomeGetPosClrMode(int i, int *m) { AX(i); *m = a->posClr; return 0; }
int cmmHomeSetPosClrMode(int i, int m) { AX(i); if ((unsigned)m > 3) return E_PARAM; a->posClr = m; return 0; }
int cmmHomeGetSpeedPattern(int i, int *m, double *w, double *ac, double *dc, double *rev)
{
    AX(i);
    *m = a->hMode; *w = a->hWork; *ac = a->hAcc; *dc = a->hDec; *rev = a->hRev;
    return 0;
}
int cmmHomeSetSpeedPattern(int i, int m, double w, double ac, double dc, double rev)
{
    AX(i);
    if (w <= 0 || rev <= 0) return E_SPD;
    a->hMode = m; a->hWork = w; a->hAcc = ac; a->hDec = dc; a->hRev = rev;
    return 0;
}
GS(cmmHomeGetSuccess, cmmHomeSetSuccess, int, homeOk)
int cmmHomeIsBusy(int i, int *b) { AX(i); *b = a->state == MS_HOME; return 0; }
int cmmHomeMoveStart(int i, int dir)
{
    AX(i);
    int e = check(i, 0);
    if (e) return e;
    a->homeOk = 0;
    go(i, a->homeOfs, fabs(a->homeOfs - a->cmd) / a->hWork, MS_HOME);
    return 0;
}
int cmmHomeMove(int i, int dir, int blocking)
{
    int e = cmmHomeMoveStart(i, dir);
    if (e || !blocking) return e;
    wait_axes(1 << i);
    return ax[i].homeOk ? 0 : ax[i].err;
}

/* ---- single axis ---- */
static int sx(int i, int kind, double v, int blocking)
{
    Cmd c = { kind, -1, 1, { i }, 0, { v } };
    LOADED();
    if ((unsigned)i >= NAX) return E_PARAM;
    return submit(&c, blocking);
}
int cmmSxMove(int i, double d, int blocking) { return sx(i, C_REL, d, blocking); }
int cmmSxMoveStart(int i, double d) { return sx(i, C_REL, d, 0); }
int cmmSxMoveTo(int i, double p, int blocking) { return sx(i, C_ABS, p, blocking); }
int cmmSxMoveToStart(int i, double p) { return sx(i, C_ABS, p, 0); }
int cmmSxIsDone(int i, int *done) { AX(i); *done = !busy(a); return 0; }
int cmmSxVMoveStart(int i, int dir)
{
    AX(i);
    int d = dir > 0 ? 1 : -1, e = check(i, d);
    if (e) return e;
    if (speed(a) <= 0) return E_SPD;
    go(i, a->cmd, 0, MS_RUN);
    a->jog = d; a->vel = speed(a);
    return 0;
}
int cmmSxStop(int i, int isWaitComplete, int isBlocking) { AX(i); if (busy(a)) halt(a, 0); return 0; }
int cmmSxStopEmg(int i) { AX(i); if (busy(a)) halt(a, 0); return 0; }
int cmmSxSetSpeedRatio(int i, int mode, double vel, int acc, int dec)
{
    AX(i);
    if (vel <= 0 || acc <= 0 || dec <= 0) return E_PARAM;
    a->spdMode = mode; a->ratio = vel;
    return 0;
}
int cmmSxOptGetSyncMode(int i, int *m, int *ref, int *cond) { AX(i); *m = a->syncMode; *ref = a->syncRef; *cond = a->syncCond; return 0; }
int cmmSxOptSetSyncMode(int i, int m, int ref, int cond)
{
    AX(i);
    if ((unsigned)ref >= NAX) return E_PARAM;
    a->syncMode = m; a->syncRef = ref; a->syncCond = cond;
    return 0;
}
/* applies the axis' present speed to the motion that is running */
int cmmOverrideSpeedSet(int i)
{
    AX(i);
    double v = speed(a);
    if (!busy(a) || a->state == MS_HOME) return 0;
    if (v <= 0) return E_SPD;
    if (!a->jog) a->dur = fabs(a->p1 - a->cmd) / v;
    a->p0 = a->cmd; a->t0 = now(); a->vel = v;
    return 0;
}

/* ---- multi axis ---- */
static int mx(int n, const int *axes, const double *v, int kind)
{
    Cmd c = { kind, -1, n };
    LOADED();
    if (n < 1 || n > NAX) return E_PARAM;
    for (int k = 0; k < n; k++) {
        if ((unsigned)axes[k] >= NAX) return E_PARAM;
        c.ax[k] = axes[k]; c.v[k] = v[k];
    }
    return submit(&c, 0);
}
int cmmMxMoveStart(int n, int *axes, double *d) { return mx(n, axes, d, C_REL); }
int cmmMxMoveToStart(int n, int *axes, double *p) { return mx(n, axes, p, C_ABS); }
int cmmMxVMoveStart(int n, int *axes, int *dirs)
{
    int e = 0;
    for (int k = 0; k < n && !e; k++) e = cmmSxVMoveStart(axes[k], dirs[k]);
    return e;
}
int cmmMxStop(int n, int *axes, int w, int b)
{
    int e = 0;
    for (int k = 0; k < n && !e; k++) e = cmmSxStop(axes[k], w, b);
    return e;
}
int cmmMxStopEmg(int n, int *axes)
{
    int e = 0;
    for (int k = 0; k < n && !e; k++) e = cmmSxStopEmg(axes[k]);
    return e;
}
int cmmMxIsDone(int n, int *axes, int *done)
{
    LOADED();
    *done = 1;
    for (int k = 0; k < n; k++) {
        if ((unsigned)axes[k] >= NAX) return E_PARAM;
        if (busy(&ax[axes[k]])) *done = 0;
    }
    return 0;
}

/* ---- interpolation ---- */
int cmmIxMapAxes(int m, int mask, int reserved) { MAP(m); if (mask & ~((1 << NAX) - 1)) return E_IXMAP; M->mask = mask; return 0; }
int cmmIxGetSpeedPattern(int m, int *vec, int *mode, double *w, double *ac, double *dc)
{
    MAP(m);
    *vec = M->isVec; *mode = M->mode; *w = M->work; *ac = M->acc; *dc = M->dec;
    return 0;
}
int cmmIxSetSpeedPattern(int m, int vec, int mode, double w, double ac, double dc)
{
    MAP(m);
    if (w <= 0) return E_SPD;
    M->isVec = vec; M->mode = mode; M->work = w; M->acc = ac; M->dec = dc;
    return 0;
}
int cmmIxIsDone(int m, int *done)
{
    MAP(m);
    *done = 1;
    for (int i = 0; i < NAX; i++) if (M->mask >> i & 1 && busy(&ax[i])) *done = 0;
    return 0;
}
int cmmIxStop(int m, int w, int b) { MAP(m); for (int i = 0; i < NAX; i++) if (M->mask >> i & 1 && busy(&ax[i])) halt(&ax[i], 0); return 0; }
int cmmIxStopEmg(int m) { return cmmIxStop(m, 0, 0); }

/* builds the command for the mapped axes: v holds one value per mapped axis, or the arc's five */
static int ix(int m, int kind, const double *v, int nv, int blocking)
{
    Cmd c = { kind, m };
    MAP(m);
    if (!M->mask) return E_IXMAP;
    for (int i = 0; i < NAX; i++) if (M->mask >> i & 1) c.ax[c.n++] = i;
    for (int k = 0; k < (nv ? nv : c.n); k++) c.v[k] = v[k];
    return submit(&c, blocking);
}
#define ARC5(a, b, c, d, e) (double[]){ a, b, c, d, e }, 5
int cmmIxLine(int m, double *d, int b) { return ix(m, C_REL, d, 0, b); }
int cmmIxLineStart(int m, double *d) { return ix(m, C_REL, d, 0, 0); }
int cmmIxLineTo(int m, double *p, int b) { return ix(m, C_ABS, p, 0, b); }
int cmmIxLineToStart(int m, double *p) { return ix(m, C_ABS, p, 0, 0); }
int cmmIxArcA(int m, double cx, double cy, double ang, int b) { return ix(m, C_ARCA, ARC5(cx, cy, ang, 0, 0), b); }
int cmmIxArcAStart(int m, double cx, double cy, double ang) { return ix(m, C_ARCA, ARC5(cx, cy, ang, 0, 0), 0); }
int cmmIxArcATo(int m, double cx, double cy, double ang, int b) { return ix(m, C_ARCATO, ARC5(cx, cy, ang, 0, 0), b); }
int cmmIxArcAToStart(int m, double cx, double cy, double ang) { return ix(m, C_ARCATO, ARC5(cx, cy, ang, 0, 0), 0); }
int cmmIxArcP(int m, double cx, double cy, double ex, double ey, int dir, int b) { return ix(m, C_ARCP, ARC5(cx, cy, ex, ey, dir), b); }
int cmmIxArcPStart(int m, double cx, double cy, double ex, double ey, int dir) { return ix(m, C_ARCP, ARC5(cx, cy, ex, ey, dir), 0); }
int cmmIxArcPTo(int m, double cx, double cy, double ex, double ey, int dir, int b) { return ix(m, C_ARCPTO, ARC5(cx, cy, ex, ey, dir), b); }
int cmmIxArcPToStart(int m, double cx, double cy, double ex, double ey, int dir) { return ix(m, C_ARCPTO, ARC5(cx, cy, ex, ey, dir), 0); }
int cmmIxArc3P(int m, double x2, double y2, double x3, double y3, double ang, int b) { return ix(m, C_ARC3P, ARC5(x2, y2, x3, y3, ang), b); }
int cmmIxArc3PStart(int m, double x2, double y2, double x3, double y3, double ang) { return ix(m, C_ARC3P, ARC5(x2, y2, x3, y3, ang), 0); }
int cmmIxArc3PTo(int m, double x2, double y2, double x3, double y3, double ang, int b) { return ix(m, C_ARC3PTO, ARC5(x2, y2, x3, y3, ang), b); }
int cmmIxArc3PToStart(int m, double x2, double y2, double x3, double y3, double ang) { return ix(m, C_ARC3PTO, ARC5(x2, y2, x3, y3, ang), 0); }

/* ---- list motion: status ids of cmmLmxGetSts: 0 running, 1 id of the item run last, 2 items waiting ---- */
int cmmLmMapAxes(int l, int mask, int reserved)
{
    LM(l);
    if (mask & ~((1 << NAX) - 1)) return E_LMMAP;
    memset(L, 0, sizeof *L);
    L->mask = mask; L->curId = -1;
    return 0;
}
int cmmLmBeginList(int l) { LM(l); if (!L->mask) return E_LMMAP; L->rec = 1; L->run = L->x = L->n = L->head = L->nextId = 0; return 0; }
int cmmLmEndList(int l) { LM(l); L->rec = 0; return 0; }
int cmmLmStartMotion(int l) { LM(l); if (!L->mask) return E_LMMAP; L->run = 1; tick(); return 0; }
int cmmLmAbortMotion(int l)
{
    LM(l);
    for (int i = 0; i < NAX; i++) if (L->mask >> i & 1 && busy(&ax[i])) halt(&ax[i], 0);
    L->rec = L->run = 0; L->n = L->head = 0;
    return 0;
}
int cmmLmxStart(int l, int mask, int reserved)
{
    int e = cmmLmMapAxes(l, mask, reserved);
    if (e) return e;
    if (!mask) return E_LMMAP;
    lists[l].rec = lists[l].run = lists[l].x = 1;
    return 0;
}
int cmmLmxEnd(int l) { LM(l); if (!L->x) return E_LMX; L->rec = 0; return 0; }
int cmmLmxSetNextItemId(int l, int id) { LM(l); if (!L->x || !L->rec) return E_LMX; L->nextId = id; return 0; }
int cmmLmxGetSts(int l, int sts, int *val)
{
    LM(l);
    switch (sts) {
    case 0: *val = L->run; return 0;
    case 1: *val = L->curId; return 0;
    case 2: *val = L->n - L->head; return 0;
    }
    return E_PARAM;
}

/* ---- master/slave ---- */
int cmmMsRegisterSlave(int i, double maxSpeed, int inv)
{
    AX(i);
    Axis *m = &ax[master(i)];
    if (maxSpeed <= 0) return E_PARAM;
    if (busy(a)) return E_RUNNING;
    if (m->outMode < 4 || m->outMode > 7) return E_MASTER;   /* the master must put out CW/CCW pulses */
    a->slave = 1; a->slaveInv = inv != 0;
    a->msBase = a->cmd; a->msMasterBase = m->cmd; a->state = MS_SLAVE;
    return 0;
}
int cmmMsUnregisterSlave(int i) { AX(i); if (a->slave) a->state = MS_STOP; a->slave = 0; return 0; }
int cmmMsCheckSlaveState(int i, int *st) { AX(i); *st = a->slave; return 0; }
int cmmMsGetMasterAxis(int i, int *m) { AX(i); *m = master(a - ax); return 0; }

/* ---- status: source/target 0 command, 1 feedback ---- */
int cmmStGetPosition(int i, int src, double *p) { AX(i); if ((unsigned)src > 1) return E_PARAM; *p = rdpos(a, src); return 0; }
int cmmStSetPosition(int i, int t, double p)
{
    AX(i);
    double f = fb(a);
    if ((unsigned)t > 1) return E_PARAM;
    if (t == 0) { a->cmd = p; a->fbOfs = f - (a->inRev ? -p : p); }
    else a->fbOfs = p - (a->inRev ? -a->cmd : a->cmd);
    return 0;
}
int cmmStGetCount(int i, int src, int *c) { AX(i); if ((unsigned)src > 1) return E_PARAM; *c = (int)lround(rdpos(a, src) / unit(a, src)); return 0; }
int cmmStSetCount(int i, int t, int c) { AX(i); if ((unsigned)t > 1) return E_PARAM; return cmmStSetPosition(i, t, c * unit(a, t)); }
int cmmStGetSpeed(int i, int src, double *s)
{
    AX(i);
    if ((unsigned)src > 1) return E_PARAM;
    *s = busy(a) && (src == 0 || spdChk) ? a->vel : 0;   /* the actual speed is measured only with the check on */
    return 0;
}
int cmmStReadMioStatuses(int i, int *w) { AX(i); *w = mio(a - ax); return 0; }
int cmmStReadMotionState(int i, int *s) { AX(i); *s = a->state; return 0; }

/* ---- digital I/O: DO n is looped back to DI n ---- */
static int di(int c) { return (doSt[c] ^ doLg[c]) ^ diLg[c]; }
int cmmDiGetOne(int c, int *s) { CH(c); *s = di(c); return 0; }
int cmmDiGetMulti(int c, int n, unsigned *s)
{
    CHS(c, n);
    *s = 0;
    for (int k = 0; k < n; k++) *s |= (unsigned)di(c + k) << k;
    return 0;
}
int cmmDiGetInputLogic(int c, int *l) { CH(c); *l = diLg[c]; return 0; }
int cmmDiSetInputLogic(int c, int l) { CH(c); diLg[c] = l != 0; return 0; }
int cmmDoGetOne(int c, int *s) { CH(c); *s = doSt[c]; return 0; }
int cmmDoPutOne(int c, int s) { CH(c); doSt[c] = s != 0; return 0; }
int cmmDoGetMulti(int c, int n, unsigned *s)
{
    CHS(c, n);
    *s = 0;
    for (int k = 0; k < n; k++) *s |= (unsigned)doSt[c + k] << k;
    return 0;
}
int cmmDoPutMulti(int c, int n, int s)
{
    CHS(c, n);
    for (int k = 0; k < n; k++) doSt[c + k] = (unsigned)s >> k & 1;
    return 0;
}
int cmmDoGetOutputLogic(int c, int *l) { CH(c); *l = doLg[c]; return 0; }
int cmmDoSetOutputLogic(int c, int l) { CH(c); doLg[c] = l != 0; return 0; }
