/* Stand-in for ceSDK.dll, the cEIP driver library that ElvaVia.cEIP.SafeNativeMethods declares
   (built as libceSDK.so). It exports every function of that class and simulates two cEIP nodes:

     node 1: motion modules [01] 4 axes and [02] 2 axes (the 2-axis module has 6 motion DI and DO),
             DIO modules [00] DI 16, [03] DO 16, [04] DIO 16 (switchable), AI module [05] 8 ch,
             AO module [06] 4 ch, counter module [07] 2 ch, CNet master [08] with the slaves
             [00] 16-00 (DI), [01] 16-16 (DIO, 32 channels: 16 in, 16 out), [02] 00-16 (DO),
             [03] AI08A (8 local AI), [04] AO04V (4 local AO);
     node 3: motion module [01] 2 axes (with 6 motion DI and DO), DO module [00] 8 ch.

   Axes, DIO, AI, AO, counter and CNet channels are numbered globally in node order, as
   DeviceLoad_Ceip counts them. Wiring of the simulated machine: the k-th input of a node reads
   the k-th output of that node (DIO, motion DIO, CNet DI/DO), AI channel k reads AO channel k,
   counter k counts the edges of output k; the CNet master's local AI k reads its local AO k.
   Axes: positions are counters in pulses (units = pulses x UnitDist); a move runs over time at
   the work speed x speed ratio (blocking calls complete at once); the encoder and the mechanics
   follow the command only while the servo is on (encoder x InOutRatio, reversed by the input
   reverse flag); the origin sensor is at mechanical 0 (each axis powers up a little away from
   it); soft limits stop the axis at the limit; a registered slave copies the moves of its master
   (the other axis of its pair, axis ^ 1). MIO status bits: 0 ALM, 1 INP, 2 SVON, 3 RDY, 4 EMG,
   5 soft limit +, 6 soft limit -. Motion state: 0 stopped, 1 moving, 2 jog, 3 homing.
   DIO mode of a channel: 0 input, 1 output. Node emergency stops the node's axes and latches
   their alarm until an alarm reset.
   ceGnLoad clears everything; the search lays the found nodes out at power-up state. */
#include <math.h>
#include <string.h>
#include <time.h>

enum { E_PARAM = -1101, E_RANGE = -1111, E_RMODE = -1601, E_OPCODE = -1030, E_DIR = -1105,
       E_ALM = -5009, E_EMG = -5020, E_SLAVE = -5120, E_SPEED = -5130, E_LM = -5160, E_RUN = -5170,
       E_NOTLOAD = -20003, E_MAPNO = -20009, E_NODE = -51001, E_CH = -51002, E_MX = -70000,
       E_MAPEXIST = -81000, E_NOMAP = -81001, E_MAPAXIS = -81002 };
enum { NONE, LINE, ARCX, ARCY, JOG };                        /* plan kinds */
enum { SXREL, SXABS, IXLINE, IXLINETO, ARCA, ARCATO, ARCP, ARCPTO, ARC3P, ARC3PTO }; /* commands */
enum { MT_DI = 0, MT_DO = 1, MT_DIO = 5 };
#define NMAP 16
#define NLM 16
#define NITEM 64
#define PI 3.14159265358979323846

/* ---- the simulated nodes --------------------------------------------------------------- */
typedef struct { int num, type, ch; } Mod;                   /* module number, type code, count */
typedef struct { int id, fw; Mod mot[3], dio[4], ai[2], ao[2], cnt[2]; int cnetNum; Mod cnet[5]; } NodeDef;
static const NodeDef DEF[] = {
    { 1, 123, {{1, 2, 4}, {2, 2, 2}}, {{0, MT_DI, 16}, {3, MT_DO, 16}, {4, MT_DIO, 16}}, {{5, 3, 8}},
      {{6, 4, 4}}, {{7, 6, 2}}, 8, {{0, 3, 16}, {1, 2, 32}, {2, 5, 16}, {3, 17, 8}, {4, 24, 4}} },
    { 3, 210, {{1, 2, 2}}, {{0, MT_DO, 8}}, {{0}}, {{0}}, {{0}}, -1, {{0}} },
};
#define NN ((int)(sizeof DEF / sizeof DEF[0]))

static int count(const Mod *m, int max) { int n = 0; while (n < max && m[n].ch) n++; return n; }

/* node information as cemAdvGetAllNodeInformation hands it over (SafeNativeMethods layout) */
typedef struct { int nModuleNumber, nModuleType, nChannelCount; } TMod;
typedef struct { int nModuleNumber, nTotalCNetModule; TMod CNetModule[32]; } TCNet;
typedef struct { int ID, TotalMot, TotalDIO, TotalAI, TotalAO, TotalCNT, TotalCNET;
                 TMod Mot[16], DIO[16], AI[16], AO[16], CNT[16]; TCNet CNET[4]; } TNode;
typedef struct { TNode Node[16]; } TNodeInformation;

/* ---- runtime state ----------------------------------------------------------------------- */
typedef struct { int kind, home; double t0, dur, p0, p1, c, r, a0, sw, v; } Plan;
typedef struct {
    int node; double cmd, fb, mech; Plan pl;                /* counters and mechanics in pulses */
    int svon, alarm, homeOk, slave, inv; double msMax;
    int spMode; double spd[3], ini, vmax, ratio[3], ud, us, ioRatio;
    int ctrl, filt, filtAB[2], inMode, inRev, outMode, mio[26], ring[2], slEn, ascEn, ascIv;
    double ringMax[2], slN, slP;
    int hMode, hDir, hEz, hClr, hSpMode; double hEsc, hOff, hSpd[4];
} Axis;
typedef struct { int node, type, mode, lv, logic; } Dio;     /* lv: physical output level */
typedef struct { int node; unsigned count, edge, ovf; int filter; } Cnt;
typedef struct { int emg, ax0, nax, cdi0, ncdi, cdo0, ncdo, nlai, nlao, lair[16]; double lao[16]; } Node;
typedef struct { int used, node, n, ax[32]; } Map;
typedef struct { int vec, mode; double spd[3]; } IxSpeed;
typedef struct { int kind, id; double p[8]; } Item;
typedef struct { int rec, run, node, mask, n, next; Item it[NITEM]; } List;

static int loaded, searched, nfound, nax, ndio, nai, nao, ncnt, nmd, ncdi, ncdo;
static Node nd[NN];
static Axis ax[32];
static Dio dio[64];
static int ainode[16], airange[16], aonode[16], mdnode[32], mdo[32], cdo[64], clog[64];
static double aolv[16];
static Cnt cnt[16];
static Map map[NMAP];
static IxSpeed ixsp[NMAP];
static List lm[NLM];
static const double RANGE[4][2] = { {-10, 10}, {-5, 5}, {0, 10}, {0, 5} };   /* AI range modes */

static double now(void) { struct timespec t; clock_gettime(CLOCK_MONOTONIC, &t); return t.tv_sec + t.tv_nsec * 1e-9; }
static int node_of(int id) { int i; for (i = 0; i < nfound; i++) if (DEF[i].id == id) return i; return -1; }

#define CHK(c, n) if (!loaded) return E_NOTLOAD; if ((c) < 0 || (c) >= (n)) return E_CH
#define NODE(id) int ni = node_of(id); if (!loaded) return E_NOTLOAD; if (ni < 0) return E_NODE
#define AXIS(a) Axis *x; CHK(a, nax); tick(); x = &ax[a]; (void)x
#define GETSET(name, T, field, ok) \
    int name##_Get(int a, T *v) { AXIS(a); *v = x->field; return 0; } \
    int name##_Set(int a, T v) { AXIS(a); if (!(ok)) return E_PARAM; x->field = v; return 0; }

/* k-th entry of node among n entries of nodes[] (-1 if none), and the node-local index of entry i */
static int nth(const int *nodes, int n, int node, int k) { int i; for (i = 0; i < n; i++) if (nodes[i] == node && !k--) return i; return -1; }
static int local(const int *nodes, int i) { int k = 0, j; for (j = 0; j < i; j++) k += nodes[j] == nodes[i]; return k; }

static void reset_node(int i)
{
    Node *n = &nd[i]; int a, c, k = 0;
    n->emg = 0;
    for (c = 0; c < NLM; c++) if (lm[c].node == i) lm[c].run = lm[c].rec = 0;
    for (a = n->ax0; a < n->ax0 + n->nax; a++) {
        Axis *x = &ax[a];
        memset(x, 0, sizeof *x);
        x->node = i; x->mech = 100.0 * (a - n->ax0 + 1);
        x->spMode = 1; x->spd[0] = 10000; x->spd[1] = x->spd[2] = 100000; x->ini = 100; x->vmax = 500000;
        x->ratio[0] = x->ratio[1] = x->ratio[2] = 100; x->ud = x->us = x->ioRatio = 1;
        x->inMode = 2; x->ringMax[0] = x->ringMax[1] = 100000; x->slN = -1e9; x->slP = 1e9;
        x->ascEn = 1; x->ascIv = 50; x->hDir = 1; x->hSpMode = 1;
        x->hSpd[0] = 5000; x->hSpd[1] = x->hSpd[2] = 50000; x->hSpd[3] = 1000;
    }
    for (c = 0; c < ndio; c++) if (dio[c].node == i) {
        dio[c].lv = dio[c].logic = 0;
        dio[c].mode = dio[c].type == MT_DIO ? (k++ % 16 >= 8) : dio[c].type == MT_DO;  /* 0 input, 1 output */
    }
    for (c = 0; c < nai; c++) if (ainode[c] == i) airange[c] = 0;
    for (c = 0; c < nao; c++) if (aonode[c] == i) aolv[c] = 0;
    for (c = 0; c < ncnt; c++) if (cnt[c].node == i) { cnt[c].count = cnt[c].ovf = 0; cnt[c].edge = 1; cnt[c].filter = 0; }
    for (c = 0; c < nmd; c++) if (mdnode[c] == i) mdo[c] = 0;
    for (c = 0; c < 64; c++) if ((c >= n->cdi0 && c < n->cdi0 + n->ncdi) || (c >= n->cdo0 && c < n->cdo0 + n->ncdo)) cdo[c] = clog[c] = 0;
    memset(n->lair, 0, sizeof n->lair); memset(n->lao, 0, sizeof n->lao);
}

/* lays out the first `want` nodes in node order, at power-up state */
static void build(int want)
{
    int i, m, c;
    nfound = want < 0 ? 0 : want > NN ? NN : want;
    nax = ndio = nai = nao = ncnt = nmd = ncdi = ncdo = 0;
    memset(nd, 0, sizeof nd);
    for (i = 0; i < nfound; i++) {
        const NodeDef *d = &DEF[i]; Node *n = &nd[i];
        n->ax0 = nax;
        for (m = 0; m < count(d->mot, 3); m++) {
            for (c = 0; c < d->mot[m].ch; c++) ax[nax++].node = i;
            if (d->mot[m].ch == 2) for (c = 0; c < 6; c++) mdnode[nmd++] = i;
        }
        n->nax = nax - n->ax0;
        for (m = 0; m < count(d->dio, 4); m++)
            for (c = 0; c < d->dio[m].ch; c++) { dio[ndio].node = i; dio[ndio++].type = d->dio[m].type; }
        for (m = 0; m < count(d->ai, 2); m++) for (c = 0; c < d->ai[m].ch; c++) ainode[nai++] = i;
        for (m = 0; m < count(d->ao, 2); m++) for (c = 0; c < d->ao[m].ch; c++) aonode[nao++] = i;
        for (m = 0; m < count(d->cnt, 2); m++) for (c = 0; c < d->cnt[m].ch; c++) cnt[ncnt++].node = i;
        n->cdi0 = ncdi; n->cdo0 = ncdo;
        for (m = 0; d->cnetNum >= 0 && m < count(d->cnet, 5); m++) {
            const Mod *s = &d->cnet[m];
            if (s->type == 3 || s->type == 4) n->ncdi += s->ch;
            else if (s->type == 0 || s->type == 5 || s->type == 6) n->ncdo += s->ch;
            else if (s->type == 1 || s->type == 2) { n->ncdi += s->ch / 2; n->ncdo += s->ch / 2; }
            else if (s->type == 17) n->nlai += s->ch;
            else if (s->type == 24) n->nlao += s->ch;
        }
        ncdi += n->ncdi; ncdo += n->ncdo;
    }
    for (i = 0; i < nfound; i++) reset_node(i);
}

/* ---- motion core ------------------------------------------------------------------------- */
static double plan_at(Axis *x, double t)                   /* planned command position, units */
{
    Plan *p = &x->pl; double f;
    if (p->kind == JOG) return p->p0 + p->v * (t - p->t0);
    f = p->dur > 0 ? (t - p->t0) / p->dur : 1;
    if (f > 1) f = 1;
    if (f < 0) f = 0;
    if (p->kind == ARCX) return p->c + p->r * cos(p->a0 + p->sw * f);
    if (p->kind == ARCY) return p->c + p->r * sin(p->a0 + p->sw * f);
    return p->p0 + (p->p1 - p->p0) * f;
}

static void set_cmd(int a, double pulses)                   /* the motor, encoder and slaves follow */
{
    Axis *x = &ax[a]; double d = pulses - x->cmd; int b;
    x->cmd = pulses;
    if (x->svon) { x->mech += d; x->fb += d * x->ioRatio * (x->inRev ? -1 : 1); }
    if (!x->slave)
        for (b = 0; b < nax; b++) if (ax[b].slave && (b ^ 1) == a) set_cmd(b, ax[b].cmd + (ax[b].inv ? -d : d));
}

static void home_done(int a)
{
    Axis *x = &ax[a];
    x->homeOk = fabs(x->mech) < 0.5;
    if (!x->homeOk) return;
    if (x->hClr == 0 || x->hClr == 1) x->cmd = 0;
    if (x->hClr == 0 || x->hClr == 2) x->fb = 0;
}

static void step(int a, double t)
{
    Axis *x = &ax[a]; Plan *p = &x->pl; int done; double u;
    if (!p->kind) return;
    done = p->kind != JOG && t >= p->t0 + p->dur;
    set_cmd(a, (done && p->kind == LINE ? p->p1 : plan_at(x, done ? p->t0 + p->dur : t)) / x->ud);
    if (done) { p->kind = NONE; if (p->home) home_done(a); }
    u = x->cmd * x->ud;
    if (x->slEn && (u > x->slP || u < x->slN)) { set_cmd(a, (u > x->slP ? x->slP : x->slN) / x->ud); p->kind = NONE; }
}

static int in_list(int L, int a) { Node *n = &nd[ax[a].node]; return lm[L].node == ax[a].node && (lm[L].mask >> (a - n->ax0) & 1); }
static int busy(int a) { int L; if (ax[a].pl.kind) return 1; for (L = 0; L < NLM; L++) if (lm[L].run && in_list(L, a)) return 1; return 0; }
static double speed(Axis *x) { return x->spd[0] * x->ratio[0] / 100; }

static int can_move(int a)
{
    if (nd[ax[a].node].emg) return E_EMG;
    if (ax[a].alarm) return E_ALM;
    if (ax[a].slave) return E_SLAVE;
    return busy(a) ? E_RUN : 0;
}

static void start(int a, int kind, double v, double dur)  /* begins a plan at the present position */
{
    Plan *p = &ax[a].pl;
    memset(p, 0, sizeof *p);
    p->kind = kind; p->t0 = now(); p->p0 = p->p1 = ax[a].cmd * ax[a].ud; p->v = v; p->dur = dur;
}

static void line(int a, double to, double v, int home)
{
    start(a, LINE, v, v > 0 ? fabs(to - ax[a].cmd * ax[a].ud) / v : 0);
    ax[a].pl.p1 = to; ax[a].pl.home = home;
}

static void finish(int a) { if (ax[a].pl.kind && ax[a].pl.kind != JOG) step(a, ax[a].pl.t0 + ax[a].pl.dur); }

static void stop(int a)
{
    int L;
    step(a, now()); ax[a].pl.kind = NONE;
    for (L = 0; L < NLM; L++) if (lm[L].run && in_list(L, a)) lm[L].run = 0;
}

/* command of an interpolation map: lines over all mapped axes, arcs over the first two */
static int ix(int m, int kind, const double *p)
{
    Map *mp = &map[m]; Axis *X = &ax[mp->ax[0]], *Y = &ax[mp->ax[1]];
    double v = ixsp[m].vec ? ixsp[m].spd[0] : speed(X), x0 = X->cmd * X->ud, y0 = Y->cmd * Y->ud;
    double cx, cy, ex = 0, ey = 0, r, a0, sw, len = 0, to[32];
    int i, rel = kind == ARCA || kind == ARCP || kind == ARC3P;
    if (kind == IXLINE || kind == IXLINETO) {                /* all axes on one straight path */
        for (i = 0; i < mp->n; i++) {
            Axis *x = &ax[mp->ax[i]];
            to[i] = p[i] + (kind == IXLINE ? x->cmd * x->ud : 0);
            len += (to[i] - x->cmd * x->ud) * (to[i] - x->cmd * x->ud);
        }
        for (i = 0; i < mp->n; i++) { start(mp->ax[i], LINE, v, v > 0 ? sqrt(len) / v : 0); ax[mp->ax[i]].pl.p1 = to[i]; }
        return 0;
    }
    if (mp->n < 2) return E_MAPAXIS;
    if (kind == ARC3P || kind == ARC3PTO) {                /* circle through P1 (here), P2, P3 */
        double bx = p[0] + (rel ? x0 : 0), by = p[1] + (rel ? y0 : 0), qx = p[2] + (rel ? x0 : 0), qy = p[3] + (rel ? y0 : 0);
        double dd = 2 * (x0 * (by - qy) + bx * (qy - y0) + qx * (y0 - by)), s0 = x0 * x0 + y0 * y0, s1 = bx * bx + by * by, s2 = qx * qx + qy * qy;
        if (fabs(dd) < 1e-12) return E_PARAM;
        cx = (s0 * (by - qy) + s1 * (qy - y0) + s2 * (y0 - by)) / dd;
        cy = (s0 * (qx - bx) + s1 * (x0 - qx) + s2 * (bx - x0)) / dd;
        ex = qx; ey = qy;
        i = dd > 0 ? 1 : -1;                              /* +1 counter-clockwise */
        a0 = atan2(y0 - cy, x0 - cx);
        if (p[4] != 0) sw = i * fabs(p[4]) * PI / 180;
        else { sw = atan2(ey - cy, ex - cx) - a0; while (i * sw <= 0) sw += i * 2 * PI; }
    } else {
        cx = p[0] + (rel ? x0 : 0); cy = p[1] + (rel ? y0 : 0);
        a0 = atan2(y0 - cy, x0 - cx);
        if (kind == ARCA || kind == ARCATO) sw = p[2] * PI / 180;   /* + counter-clockwise */
        else {                                                      /* direction 0 CW, 1 CCW */
            ex = p[2] + (rel ? x0 : 0); ey = p[3] + (rel ? y0 : 0);
            sw = atan2(ey - cy, ex - cx) - a0;
            i = p[4] != 0 ? 1 : -1;
            while (i * sw <= 1e-12) sw += i * 2 * PI;
            while (i * sw > 2 * PI + 1e-12) sw -= i * 2 * PI;
        }
    }
    r = hypot(x0 - cx, y0 - cy);
    if (r < 1e-12) return E_PARAM;
    start(mp->ax[0], ARCX, v, v > 0 ? r * fabs(sw) / v : 0);
    start(mp->ax[1], ARCY, v, X->pl.dur);
    X->pl.c = cx; Y->pl.c = cy; X->pl.r = Y->pl.r = r; X->pl.a0 = Y->pl.a0 = a0; X->pl.sw = Y->pl.sw = sw;
    return 0;
}

static int exec(int kind, int id, const double *p)
{
    if (kind == SXREL || kind == SXABS) { line(id, p[0] + (kind == SXREL ? ax[id].cmd * ax[id].ud : 0), speed(&ax[id]), 0); return 0; }
    return ix(id, kind, p);
}

static int axes_of(int kind, int id, int *out, int *n)
{
    if (kind <= SXABS) { CHK(id, nax); out[0] = id; *n = 1; return 0; }
    if (!loaded) return E_NOTLOAD;
    if (id < 0 || id >= NMAP) return E_MAPNO;
    if (!map[id].used) return E_NOMAP;
    memcpy(out, map[id].ax, sizeof map[id].ax); *n = map[id].n;
    return 0;
}

static void run_list(int L, double t)
{
    List *l = &lm[L]; int a;
    while (l->run) {
        for (a = 0; a < nax; a++) if (in_list(L, a) && ax[a].pl.kind) return;
        if (nd[l->node].emg) { l->run = 0; return; }
        if (l->next >= l->n || exec(l->it[l->next].kind, l->it[l->next].id, l->it[l->next].p)) { l->run = 0; return; }
        l->next++;
        for (a = 0; a < nax; a++) if (in_list(L, a)) step(a, t);
    }
}

static void tick(void)
{
    double t = now(); int a, L;
    for (a = 0; a < nax; a++) step(a, t);
    for (L = 0; L < NLM; L++) run_list(L, t);
}

/* a motion command: recorded by a list being built over its axes, or started (and completed
   at once when blocking) */
static int submit(int kind, int id, const double *p, int np, int blocking)
{
    int axes[32], n, i, L, r = axes_of(kind, id, axes, &n);
    if (r) return r;
    tick();
    for (L = 0; L < NLM; L++) {
        for (i = 0; i < n && lm[L].rec && in_list(L, axes[i]); i++) ;
        if (i < n || !lm[L].rec) continue;
        if (lm[L].n >= NITEM) return E_LM;
        lm[L].it[lm[L].n].kind = kind; lm[L].it[lm[L].n].id = id;
        memcpy(lm[L].it[lm[L].n++].p, p, np * sizeof *p);
        return 0;
    }
    for (i = 0; i < n; i++) if ((r = can_move(axes[i]))) return r;
    if ((r = exec(kind, id, p))) return r;
    if (blocking) for (i = 0; i < n; i++) finish(axes[i]);
    return 0;
}

/* ---- general ----------------------------------------------------------------------------- */
int ceGnLoad(void)
{
    loaded = 1; nfound = nax = ndio = nai = nao = ncnt = nmd = ncdi = ncdo = 0;
    memset(map, 0, sizeof map); memset(lm, 0, sizeof lm);
    for (int m = 0; m < NMAP; m++) { ixsp[m].vec = 1; ixsp[m].mode = 1; ixsp[m].spd[0] = 10000; ixsp[m].spd[1] = ixsp[m].spd[2] = 100000; }
    return 0;
}
int ceGnIsSearchedDevice(int *s) { if (!loaded) return E_NOTLOAD; *s = searched; return 0; }
int ceGnSearchDevice(int want, unsigned timeout, int blocking, int *res) { if (!loaded) return E_NOTLOAD; build(want); searched = 1; *res = nfound; return 0; }
int ceGnReSearchDevice(int want, unsigned timeout, int blocking, int *res) { return ceGnSearchDevice(want, timeout, blocking, res); }
int ceGnResetNode(int id, int mode) { NODE(id); if (mode < 0 || mode > 2) return E_PARAM; reset_node(ni); return 0; }
int ceGnModuleCount_Dio(int id, int *n) { NODE(id); *n = count(DEF[ni].dio, 4); return 0; }
int ceGnEmergency_Get(int id, int *on) { NODE(id); *on = nd[ni].emg; return 0; }
int ceGnEmergency_Set(int id, int on)
{
    int a; NODE(id);
    tick();
    if ((nd[ni].emg = on != 0))
        for (a = nd[ni].ax0; a < nd[ni].ax0 + nd[ni].nax; a++) { stop(a); ax[a].alarm = 1; }
    return 0;
}

/* ---- analog -------------------------------------------------------------------------------- */
static double ai_volt(int c)                                /* AI c reads AO k of its node */
{
    int o = nth(aonode, nao, ainode[c], local(ainode, c));
    double v = o < 0 ? 0 : aolv[o];
    return fmin(fmax(v, RANGE[airange[c]][0]), RANGE[airange[c]][1]);
}
static int digit(double v, int range) { return (int)lround((v - RANGE[range][0]) / (RANGE[range][1] - RANGE[range][0]) * 65535); }
static int ao_set(double *lv, double v, double lo, double hi, double scale, double off)
{
    if (v < lo || v > hi) return E_RANGE;
    *lv = v * scale + off; return 0;
}
int ceaiVolt_Get(int c, double *v) { CHK(c, nai); *v = ai_volt(c); return 0; }
int ceaiCurrent_Get(int c, double *v) { CHK(c, nai); *v = ai_volt(c) * 2; return 0; }
int ceaiDigit_Get(int c, int *v) { CHK(c, nai); *v = digit(ai_volt(c), airange[c]); return 0; }
int ceaiVoltRangeMode_Get(int c, int *m) { CHK(c, nai); *m = airange[c]; return 0; }
int ceaiVoltRangeMode_Set(int c, int m) { CHK(c, nai); if (m < 0 || m > 3) return E_RMODE; airange[c] = m; return 0; }
int ceaoVolt_Out(int c, double v) { CHK(c, nao); return ao_set(&aolv[c], v, -10, 10, 1, 0); }
int ceaoCurrent_Out(int c, double v) { CHK(c, nao); return ao_set(&aolv[c], v, 0, 20, 0.5, 0); }
int ceaoDigit_Out(int c, int v) { CHK(c, nao); return ao_set(&aolv[c], v, 0, 65535, 20.0 / 65535, -10); }

/* local AI/AO of a node's CNet master */
#define LOCAL(id, c, n) NODE(id); if ((c) < 0 || (c) >= nd[ni].n) return E_CH
static double lai_volt(Node *n, int c) { double v = c < n->nlao ? n->lao[c] : 0; return fmin(fmax(v, RANGE[n->lair[c]][0]), RANGE[n->lair[c]][1]); }
int cecnetLocalAiNumChannels_Get(int id, int *n) { NODE(id); *n = nd[ni].nlai; return 0; }
int cecnetLocalAoNumChannels_Get(int id, int *n) { NODE(id); *n = nd[ni].nlao; return 0; }
int cecnetLocalAiVolt_Get(int id, int c, double *v) { LOCAL(id, c, nlai); *v = lai_volt(&nd[ni], c); return 0; }
int cecnetLocalAiCurrent_Get(int id, int c, double *v) { LOCAL(id, c, nlai); *v = lai_volt(&nd[ni], c) * 2; return 0; }
int cecnetLocalAiDigit_Get(int id, int c, int *v) { LOCAL(id, c, nlai); *v = digit(lai_volt(&nd[ni], c), nd[ni].lair[c]); return 0; }
int cecnetLocalAiVoltRangeMode_Get(int id, int c, int *m) { LOCAL(id, c, nlai); *m = nd[ni].lair[c]; return 0; }
int cecnetLocalAiVoltRangeMode_Set(int id, int c, int m) { LOCAL(id, c, nlai); if (m < 0 || m > 3) return E_RMODE; nd[ni].lair[c] = m; return 0; }
int cecnetLocalAoVolt_Set(int id, int c, double v) { LOCAL(id, c, nlao); return ao_set(&nd[ni].lao[c], v, -10, 10, 1, 0); }
int cecnetLocalAoCurrent_Set(int id, int c, double v) { LOCAL(id, c, nlao); return ao_set(&nd[ni].lao[c], v, 0, 20, 0.5, 0); }
int cecnetLocalAoDigit_Set(int id, int c, int v) { LOCAL(id, c, nlao); return ao_set(&nd[ni].lao[c], v, 0, 65535, 20.0 / 65535, -10); }

/* ---- digital I/O of the DIO modules --------------------------------------------------------- */
static int is_out(int c) { return dio[c].type == MT_DIO ? dio[c].mode : dio[c].type == MT_DO; }
static int dio_index(int c, int out) { int k = 0, j; for (j = 0; j < c; j++) k += dio[j].node == dio[c].node && is_out(j) == out; return k; }
static int dio_get(int c)
{
    int k, j;
    if (is_out(c)) return dio[c].lv ^ dio[c].logic;
    k = dio_index(c, 0);                                    /* input k reads output k of its node */
    for (j = 0; j < ndio; j++) if (dio[j].node == dio[c].node && is_out(j) && !k--) return dio[j].lv ^ dio[c].logic;
    return dio[c].logic;
}
static int dio_put(int c, int on)
{
    int lv = (on != 0) ^ dio[c].logic, k, i;
    if (!is_out(c)) return E_DIR;
    if (lv != dio[c].lv)                                    /* counter k counts the edges of output k */
        for (k = dio_index(c, 1), i = 0; i < ncnt; i++)
            if (cnt[i].node == dio[c].node && !k-- && (unsigned)lv == cnt[i].edge && !++cnt[i].count) cnt[i].ovf = 1;
    dio[c].lv = lv;
    return 0;
}
int cedioOne_Get(int c, int *v) { CHK(c, ndio); *v = dio_get(c); return 0; }
int cedioOne_Put(int c, int v) { CHK(c, ndio); return dio_put(c, v); }
int cedioMulti_Get(int c, int n, unsigned *s)
{
    int i; if (n < 1 || n > 32) return E_PARAM; CHK(c, ndio); CHK(c + n - 1, ndio);
    for (*s = 0, i = 0; i < n; i++) *s |= (unsigned)dio_get(c + i) << i;
    return 0;
}
int cedioMulti_Put(int c, int n, unsigned s)
{
    int i; if (n < 1 || n > 32) return E_PARAM; CHK(c, ndio); CHK(c + n - 1, ndio);
    for (i = 0; i < n; i++) if (!is_out(c + i)) return E_DIR;
    for (i = 0; i < n; i++) dio_put(c + i, s >> i & 1);
    return 0;
}
int cedioLogicOne_Get(int c, int *l) { CHK(c, ndio); *l = dio[c].logic; return 0; }
int cedioLogicOne_Set(int c, int l) { CHK(c, ndio); if (l != 0 && l != 1) return E_PARAM; dio[c].logic = l; return 0; }
int cedioMode_Get(int c, int *m) { CHK(c, ndio); *m = is_out(c); return 0; }
int cedioMode_Set(int c, int m)
{
    CHK(c, ndio);
    if (dio[c].type != MT_DIO) return E_DIR;
    if (m != 0 && m != 1) return E_PARAM;
    dio[c].mode = m; return 0;
}

/* ---- digital I/O of the 2-axis motion modules: motion DI k reads motion DO k ---------------- */
static int multi(int *lv, int n0, int c, int n, unsigned *get, unsigned put)
{
    int i; if (n < 1 || n > 32) return E_PARAM; CHK(c, n0); CHK(c + n - 1, n0);
    if (get) *get = 0;
    for (i = 0; i < n; i++) if (get) *get |= (unsigned)lv[c + i] << i; else lv[c + i] = put >> i & 1;
    return 0;
}
int cemDiOne_Get(int c, int *v) { CHK(c, nmd); *v = mdo[c]; return 0; }
int cemDoOne_Get(int c, int *v) { CHK(c, nmd); *v = mdo[c]; return 0; }
int cemDoOne_Put(int c, int v) { CHK(c, nmd); mdo[c] = v != 0; return 0; }
int cemDiMulti_Get(int c, int n, unsigned *s) { return multi(mdo, nmd, c, n, s, 0); }
int cemDoMulti_Get(int c, int n, unsigned *s) { return multi(mdo, nmd, c, n, s, 0); }
int cemDoMulti_Put(int c, int n, unsigned s) { return multi(mdo, nmd, c, n, 0, s); }

/* ---- CNet master: DI channel k reads DO channel k; a logic applies to DI k and DO k -------- */
static int cn_lv[64];
static int *cn_logical(int n0)                              /* logical levels of channels 0..n0-1 */
{
    int c; for (c = 0; c < n0; c++) cn_lv[c] = cdo[c] ^ clog[c];
    return cn_lv;
}
int cecnetDIOne_Get(int c, int *v) { CHK(c, ncdi); *v = (c < ncdo ? cdo[c] : 0) ^ clog[c]; return 0; }
int cecnetDOOne_Get(int c, int *v) { CHK(c, ncdo); *v = cdo[c] ^ clog[c]; return 0; }
int cecnetDIMulti_Get(int c, int n, unsigned *s) { return multi(cn_logical(ncdi), ncdi, c, n, s, 0); }
int cecnetDOMulti_Get(int c, int n, unsigned *s) { return multi(cn_logical(ncdo), ncdo, c, n, s, 0); }
int cecnetMulti_Put(int c, int n, unsigned s)
{
    int i, r = multi(cn_lv, ncdo, c, n, 0, s);
    for (i = 0; !r && i < n; i++) cdo[c + i] = cn_lv[c + i] ^ clog[c + i];
    return r;
}
int cecnetLogicOne_Get(int c, int *l) { CHK(c, ncdi > ncdo ? ncdi : ncdo); *l = clog[c]; return 0; }
int cecnetLogicOne_Set(int c, int l) { CHK(c, ncdi > ncdo ? ncdi : ncdo); if (l != 0 && l != 1) return E_PARAM; clog[c] = l; return 0; }

/* ---- counters ---------------------------------------------------------------------------------- */
int cec_Get(int c, unsigned *v) { CHK(c, ncnt); *v = cnt[c].count; return 0; }
int cecClearOne(int c) { CHK(c, ncnt); cnt[c].count = 0; return 0; }
int cecEdgeOne_Get(int c, unsigned *e) { CHK(c, ncnt); *e = cnt[c].edge; return 0; }
int cecEdgeOne_Set(int c, unsigned e) { CHK(c, ncnt); if (e > 1) return E_PARAM; cnt[c].edge = e; return 0; }
int cecFilterFreq_Get(int c, int *f) { CHK(c, ncnt); *f = cnt[c].filter; return 0; }
int cecFilterFreq_Set(int c, int f) { CHK(c, ncnt); if (f < 0) return E_PARAM; cnt[c].filter = f; return 0; }
int cecOverflowFlagGetOne(int c, unsigned *f) { CHK(c, ncnt); *f = cnt[c].ovf; return 0; }
int cecOverflowFlagClearOne(int c) { CHK(c, ncnt); cnt[c].ovf = 0; return 0; }

/* ---- node information and manual packets ------------------------------------------------------- */
static void fill(TMod *t, const Mod *m, int n) { int i; for (i = 0; i < n; i++) { t[i].nModuleNumber = m[i].num; t[i].nModuleType = m[i].type; t[i].nChannelCount = m[i].ch; } }
int cemAdvGetAllNodeInformation(TNodeInformation *info)
{
    int i;
    if (!loaded) return E_NOTLOAD;
    memset(info, 0, sizeof *info);
    for (i = 0; i < nfound; i++) {
        const NodeDef *d = &DEF[i]; TNode *t = &info->Node[i];
        t->ID = d->id;
        fill(t->Mot, d->mot, t->TotalMot = count(d->mot, 3));
        fill(t->DIO, d->dio, t->TotalDIO = count(d->dio, 4));
        fill(t->AI, d->ai, t->TotalAI = count(d->ai, 2));
        fill(t->AO, d->ao, t->TotalAO = count(d->ao, 2));
        fill(t->CNT, d->cnt, t->TotalCNT = count(d->cnt, 2));
        if (d->cnetNum >= 0) {
            t->TotalCNET = 1; t->CNET[0].nModuleNumber = d->cnetNum;
            fill(t->CNET[0].CNetModule, d->cnet, t->CNET[0].nTotalCNetModule = count(d->cnet, 5));
        }
    }
    return 0;
}
/* opcode 0x9000 reads the node's firmware version into ans[0] */
int cemAdvManualPacket(int id, int op, double *req, int nreq, double *ans, int nans, int wait, int timeout)
{
    NODE(id);
    if (op != 0x9000) return E_OPCODE;
    if (nans < 1) return E_PARAM;
    ans[0] = DEF[ni].fw; return 0;
}

/* ---- axis: general and configuration ------------------------------------------------------------ */
int cemGnServoOn_Get(int a, int *on) { AXIS(a); *on = x->svon; return 0; }
int cemGnServoOn_Set(int a, int on) { AXIS(a); x->svon = on != 0; return 0; }
int cemGnAlarmReset(int a, int reset) { AXIS(a); if (reset && !nd[x->node].emg) x->alarm = 0; return 0; }
int cemOverrideSpeedSet(int a)                              /* the running move takes the present speed */
{
    Plan *p; AXIS(a); p = &x->pl;
    if (p->kind == JOG) start(a, JOG, p->v < 0 ? -speed(x) : speed(x), 0);
    else if (p->kind == LINE && !p->home) line(a, p->p1, speed(x), 0);
    return 0;
}
int cemCfgActSpdCheck_Get(int a, int *en, int *iv) { AXIS(a); *en = x->ascEn; *iv = x->ascIv; return 0; }
int cemCfgActSpdCheck_Set(int a, int en, int iv) { AXIS(a); if (iv <= 0) return E_PARAM; x->ascEn = en != 0; x->ascIv = iv; return 0; }
GETSET(cemCfgCtrlMode, int, ctrl, v >= 0 && v <= 4)
GETSET(cemCfgFilter, int, filt, v == 0 || v == 1)
GETSET(cemCfgOutMode, int, outMode, v >= 0 && v <= 9)
GETSET(cemCfgInOutRatio, double, ioRatio, v > 0)
GETSET(cemCfgUnitDist, double, ud, v > 0)
GETSET(cemCfgUnitSpeed, double, us, v > 0)
GETSET(cemSxOptIniSpeed, double, ini, v >= 0)
GETSET(cemHomePosClrMode, int, hClr, v >= 0 && v <= 3)
GETSET(cemHomeSuccess, int, homeOk, v == 0 || v == 1)
int cemCfgFilterAB_Get(int a, int t, int *en) { AXIS(a); if (t != 0 && t != 1) return E_PARAM; *en = x->filtAB[t]; return 0; }
int cemCfgFilterAB_Set(int a, int t, int en) { AXIS(a); if ((t != 0 && t != 1) || (en != 0 && en != 1)) return E_PARAM; x->filtAB[t] = en; return 0; }
int cemCfgInMode_Get(int a, int *m, int *rev) { AXIS(a); *m = x->inMode; *rev = x->inRev; return 0; }
int cemCfgInMode_Set(int a, int m, int rev) { AXIS(a); if (m < 0 || m > 4) return E_PARAM; x->inMode = m; x->inRev = rev != 0; return 0; }
int cemCfgMioProperty_Get(int a, int id, int *v) { AXIS(a); if (id < 0 || id > 25) return E_PARAM; *v = x->mio[id]; return 0; }
int cemCfgMioProperty_Set(int a, int id, int v) { AXIS(a); if (id < 0 || id > 25) return E_PARAM; x->mio[id] = v; return 0; }
int cemCfgRingCntr_Get(int a, int t, int *en, double *max) { AXIS(a); if (t != 0 && t != 1) return E_PARAM; *en = x->ring[t]; *max = x->ringMax[t]; return 0; }
int cemCfgRingCntr_Set(int a, int t, int en, double max) { AXIS(a); if ((t != 0 && t != 1) || max <= 0) return E_PARAM; x->ring[t] = en != 0; x->ringMax[t] = max; return 0; }
int cemCfgSoftLimit_Get(int a, int *en, double *n, double *p) { AXIS(a); *en = x->slEn; *n = x->slN; *p = x->slP; return 0; }
int cemCfgSoftLimit_Set(int a, int en, double n, double p) { AXIS(a); x->slEn = en != 0; x->slN = n; x->slP = p; return 0; }
int cemCfgSpeedPattern_Get(int a, int *m, double *w, double *ac, double *dc) { AXIS(a); *m = x->spMode; *w = x->spd[0]; *ac = x->spd[1]; *dc = x->spd[2]; return 0; }
int cemCfgSpeedPattern_Set(int a, int m, double w, double ac, double dc)
{
    AXIS(a);
    if (m < 0 || m > 2 || ac <= 0 || dc <= 0) return E_PARAM;
    if (w <= 0 || w > x->vmax) return E_SPEED;
    x->spMode = m; x->spd[0] = w; x->spd[1] = ac; x->spd[2] = dc; return 0;
}
int cemCfgSpeedRange_Get(int a, double *mn, double *mx) { AXIS(a); *mn = x->vmax / 65535; *mx = x->vmax; return 0; }
int cemCfgSpeedRange_Set(int a, double mx) { AXIS(a); if (mx <= 0) return E_SPEED; x->vmax = mx; return 0; }
int cemSxSpeedRatio_Set(int a, int m, double vr, double ar, double dr)
{
    AXIS(a);
    if (m < 0 || m > 2 || vr <= 0 || ar <= 0 || dr <= 0) return E_PARAM;
    x->spMode = m; x->ratio[0] = vr; x->ratio[1] = ar; x->ratio[2] = dr; return 0;
}

/* ---- homing: toward the origin sensor (mechanical 0) at the home speed ------------------------- */
int cemHomeConfig_Get(int a, int *m, int *dir, int *ez, double *esc, double *off) { AXIS(a); *m = x->hMode; *dir = x->hDir; *ez = x->hEz; *esc = x->hEsc; *off = x->hOff; return 0; }
int cemHomeConfig_Set(int a, int m, int dir, int ez, double esc, double off)
{
    AXIS(a);
    if (m < 0 || m > 5 || (dir != 0 && dir != 1) || ez < 0) return E_PARAM;
    x->hMode = m; x->hDir = dir; x->hEz = ez; x->hEsc = esc; x->hOff = off; return 0;
}
int cemHomeSpeedPattern_Get(int a, int *m, double *w, double *ac, double *dc, double *rev) { AXIS(a); *m = x->hSpMode; *w = x->hSpd[0]; *ac = x->hSpd[1]; *dc = x->hSpd[2]; *rev = x->hSpd[3]; return 0; }
int cemHomeSpeedPattern_Set(int a, int m, double w, double ac, double dc, double rev)
{
    AXIS(a);
    if (m < 0 || m > 2 || w <= 0 || ac <= 0 || dc <= 0 || rev <= 0) return E_SPEED;
    x->hSpMode = m; x->hSpd[0] = w; x->hSpd[1] = ac; x->hSpd[2] = dc; x->hSpd[3] = rev; return 0;
}
int cemHomeIsBusy(int a, int *b) { AXIS(a); *b = x->pl.kind && x->pl.home; return 0; }
int cemHomeMove(int a, int blocking)
{
    int r; AXIS(a);
    if ((r = can_move(a))) return r;
    x->homeOk = 0;
    line(a, (x->cmd - x->mech) * x->ud, x->hSpd[0], 1);
    if (blocking) finish(a);
    return 0;
}
int cemHomeMoveStart(int a) { return cemHomeMove(a, 0); }

/* ---- single axis --------------------------------------------------------------------------------- */
int cemSxMove(int a, double d, int blocking) { return submit(SXREL, a, &d, 1, blocking); }
int cemSxMoveStart(int a, double d) { return submit(SXREL, a, &d, 1, 0); }
int cemSxMoveTo(int a, double p, int blocking) { return submit(SXABS, a, &p, 1, blocking); }
int cemSxMoveToStart(int a, double p) { return submit(SXABS, a, &p, 1, 0); }
int cemSxVMoveStart(int a, int dir)                         /* direction 0 (+), 1 (-) */
{
    int r; AXIS(a);
    if (dir != 0 && dir != 1) return E_PARAM;
    if ((r = can_move(a))) return r;
    start(a, JOG, dir ? -speed(x) : speed(x), 0); return 0;
}
int cemSxStop(int a, int wait, int blocking) { AXIS(a); stop(a); return 0; }
int cemSxStopEmg(int a) { AXIS(a); stop(a); return 0; }
int cemSxIsDone(int a, int *d) { AXIS(a); *d = !busy(a); return 0; }

/* ---- multi axis ---------------------------------------------------------------------------------- */
static int mx_check(int n, const int *list)
{
    int i; if (!loaded) return E_NOTLOAD;
    if (n < 1 || n > nax) return E_MX;
    for (i = 0; i < n; i++) if (list[i] < 0 || list[i] >= nax) return E_MX;
    tick();
    return 0;
}
static int mx_start(int n, const int *list, const double *v, const int *dir, int rel)
{
    int i, r = mx_check(n, list);
    for (i = 0; !r && i < n; i++) r = can_move(list[i]);
    for (i = 0; !r && i < n; i++) {
        Axis *x = &ax[list[i]];
        if (dir) start(list[i], JOG, dir[i] ? -speed(x) : speed(x), 0);
        else line(list[i], v[i] + (rel ? x->cmd * x->ud : 0), speed(x), 0);
    }
    return r;
}
int cemMxMoveStart(int n, int *list, double *dist) { return mx_start(n, list, dist, 0, 1); }
int cemMxMoveToStart(int n, int *list, double *pos) { return mx_start(n, list, pos, 0, 0); }
int cemMxVMoveStart(int n, int *list, int *dir) { return mx_start(n, list, 0, dir, 0); }
int cemMxStop(int n, int *list, int wait, int blocking) { int i, r = mx_check(n, list); for (i = 0; !r && i < n; i++) stop(list[i]); return r; }
int cemMxStopEmg(int n, int *list) { return cemMxStop(n, list, 0, 0); }
int cemMxIsDone(int n, int *list, int *d) { int i, r = mx_check(n, list); for (*d = 1, i = 0; !r && i < n; i++) if (busy(list[i])) *d = 0; return r; }

/* ---- interpolation maps: mapMask1 selects axes of the node (bit i = the node's axis i) ---------- */
#define MAP(m) if (!loaded) return E_NOTLOAD; if ((m) < 0 || (m) >= NMAP) return E_MAPNO
int cemIxMapAxes(int m, int id, int mask1, int mask2)
{
    int i; NODE(id); MAP(m);
    if (map[m].used) return E_MAPEXIST;
    if (!mask1 || mask2 || (nd[ni].nax < 32 && mask1 >> nd[ni].nax)) return E_MAPAXIS;
    map[m].used = 1; map[m].node = ni; map[m].n = 0;
    for (i = 0; i < nd[ni].nax; i++) if (mask1 >> i & 1) map[m].ax[map[m].n++] = nd[ni].ax0 + i;
    return 0;
}
int cemIxUnMap(int m) { MAP(m); if (!map[m].used) return E_NOMAP; map[m].used = 0; return 0; }
int cemIxSpeedPattern_Get(int m, int *vec, int *mode, double *w, double *ac, double *dc)
{
    MAP(m); *vec = ixsp[m].vec; *mode = ixsp[m].mode; *w = ixsp[m].spd[0]; *ac = ixsp[m].spd[1]; *dc = ixsp[m].spd[2]; return 0;
}
int cemIxSpeedPattern_Set(int m, int vec, int mode, double w, double ac, double dc)
{
    MAP(m);
    if (mode < 0 || mode > 2 || w <= 0 || ac <= 0 || dc <= 0) return E_SPEED;
    ixsp[m].vec = vec != 0; ixsp[m].mode = mode; ixsp[m].spd[0] = w; ixsp[m].spd[1] = ac; ixsp[m].spd[2] = dc; return 0;
}
int cemIxIsDone(int m, int *d) { int i; MAP(m); if (!map[m].used) return E_NOMAP; tick(); for (*d = 1, i = 0; i < map[m].n; i++) if (busy(map[m].ax[i])) *d = 0; return 0; }
int cemIxStop(int m) { int i; MAP(m); if (!map[m].used) return E_NOMAP; tick(); for (i = 0; i < map[m].n; i++) stop(map[m].ax[i]); return 0; }
int cemIxStopEmg(int m) { return cemIxStop(m); }
static int ixn(int m, int kind, const double *p, int np, int blocking)  /* np < 0: one per mapped axis */
{
    double q[8] = {0};
    if (np < 0) np = m >= 0 && m < NMAP && map[m].used ? map[m].n : 0;
    memcpy(q, p, (np > 8 ? 8 : np) * sizeof *p);
    return submit(kind, m, q, 8, blocking);
}
int cemIxLine(int m, double *d, int blocking) { return ixn(m, IXLINE, d, -1, blocking); }
int cemIxLineStart(int m, double *d) { return ixn(m, IXLINE, d, -1, 0); }
int cemIxLineTo(int m, double *p, int blocking) { return ixn(m, IXLINETO, p, -1, blocking); }
int cemIxLineToStart(int m, double *p) { return ixn(m, IXLINETO, p, -1, 0); }
#define ARC3(name, kind) \
    int name(int m, double a, double b, double c, int blk) { double p[3] = {a, b, c}; return ixn(m, kind, p, 3, blk); } \
    int name##Start(int m, double a, double b, double c) { double p[3] = {a, b, c}; return ixn(m, kind, p, 3, 0); }
#define ARC5(name, kind, T) \
    int name(int m, double a, double b, double c, double d, T e, int blk) { double p[5] = {a, b, c, d, e}; return ixn(m, kind, p, 5, blk); } \
    int name##Start(int m, double a, double b, double c, double d, T e) { double p[5] = {a, b, c, d, e}; return ixn(m, kind, p, 5, 0); }
ARC3(cemIxArcA, ARCA)
ARC3(cemIxArcATo, ARCATO)
ARC5(cemIxArcP, ARCP, int)
ARC5(cemIxArcPTo, ARCPTO, int)
ARC5(cemIxArc3P, ARC3P, double)
ARC5(cemIxArc3PTo, ARC3PTO, double)

/* ---- list motion: while a list is built, motion commands on its axes are recorded ------------ */
#define LIST(l) if (!loaded) return E_NOTLOAD; if ((l) < 0 || (l) >= NLM) return E_LM
int cemLmBeginList(int l, int id, int mask)
{
    NODE(id); LIST(l);
    if (!mask || (nd[ni].nax < 32 && mask >> nd[ni].nax)) return E_MAPAXIS;
    if (lm[l].run) return E_RUN;
    lm[l].rec = 1; lm[l].node = ni; lm[l].mask = mask; lm[l].n = lm[l].next = 0;
    return 0;
}
int cemLmEndList(int l) { LIST(l); if (!lm[l].rec) return E_LM; lm[l].rec = 0; return 0; }
int cemLmStart(int l)
{
    int a; LIST(l);
    if (lm[l].rec || !lm[l].n) return E_LM;
    tick();
    for (a = 0; a < nax; a++) if (in_list(l, a) && busy(a)) return E_RUN;
    lm[l].run = 1; lm[l].next = 0;
    run_list(l, now());
    return 0;
}
int cemLmStop(int l, int mode, int wait, int blocking)
{
    int a; LIST(l);
    tick();
    if (lm[l].run) for (a = 0; a < nax; a++) if (in_list(l, a)) stop(a);
    lm[l].run = 0; return 0;
}

/* ---- master / slave -------------------------------------------------------------------------------- */
int cemMsRegisterSlave(int a, double maxSpeed, int inv)
{
    AXIS(a);
    if (maxSpeed <= 0) return E_SPEED;
    if ((a ^ 1) >= nax || ax[a ^ 1].node != x->node || ax[a ^ 1].slave) return E_PARAM;
    if (busy(a)) return E_RUN;
    x->slave = 1; x->inv = inv != 0; x->msMax = maxSpeed; return 0;
}
int cemMsUnregisterSlave(int a) { AXIS(a); x->slave = 0; return 0; }
int cemMsCheckSlaveState(int a, int *s) { AXIS(a); *s = x->slave; return 0; }
int cemMsMasterAxis_Get(int a, int *m) { AXIS(a); if ((a ^ 1) >= nax) return E_PARAM; *m = a ^ 1; return 0; }

/* ---- status: source/target 0 command, 1 feedback ------------------------------------------------- */
static double counter(Axis *x, int src)
{
    double v = src ? x->fb : x->cmd;
    if (x->ring[src]) { v = fmod(v, x->ringMax[src]); if (v < 0) v += x->ringMax[src]; }
    return v;
}
#define SRC(s) if ((s) != 0 && (s) != 1) return E_PARAM
int cemStCount_Get(int a, int s, int *c) { AXIS(a); SRC(s); *c = (int)lround(counter(x, s)); return 0; }
int cemStCount_Set(int a, int s, int c) { AXIS(a); SRC(s); *(s ? &x->fb : &x->cmd) = c; return 0; }
int cemStPosition_Get(int a, int s, double *p) { AXIS(a); SRC(s); *p = counter(x, s) * x->ud; return 0; }
int cemStPosition_Set(int a, int s, double p) { AXIS(a); SRC(s); *(s ? &x->fb : &x->cmd) = p / x->ud; return 0; }
int cemStSpeed_Get(int a, int s, double *v)
{
    double t = now(); AXIS(a); SRC(s);
    *v = x->pl.kind ? fabs(plan_at(x, t + 1e-3) - plan_at(x, t)) / 1e-3 : 0;
    if (s && !x->svon) *v = 0;
    return 0;
}
int cemStReadMioStatuses(int a, int *st)
{
    double u; AXIS(a); u = x->cmd * x->ud;
    *st = x->alarm | (x->svon && !busy(a)) << 1 | x->svon << 2 | !x->alarm << 3 | nd[x->node].emg << 4
        | (x->slEn && u >= x->slP) << 5 | (x->slEn && u <= x->slN) << 6;
    return 0;
}
int cemStReadMotionState(int a, int *st)
{
    AXIS(a);
    *st = x->pl.kind == JOG ? 2 : x->pl.kind && x->pl.home ? 3 : busy(a) ? 1 : 0;
    return 0;
}
