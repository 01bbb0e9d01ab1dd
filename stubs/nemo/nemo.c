/* Stand-in for the NEMO-family motion drivers MLink2.dll, MLink3.dll, RTEX.dll and SSCNET3.dll
 * (src/<Bus>/SafeNativeMethods.cs): every function the four wrappers share, on simulated boards.
 * Built with one bus file (its boards and the functions only that bus has; RTEX also its own
 * StGetTorque) into lib<Bus>.so. GnLoadDevice (re)creates the bus file's boards. Every call
 * returns 0 or a driver error code (nemo.h). Simulation:
 * - motion runs in real time: a move covers its distance at the work speed (x speed ratio), a jog
 *   runs until stopped, homing returns to 0 at the home speed and then clears both positions; a
 *   blocking call ends the motion at once. Soft limits stop an axis at the limit. Moves need servo
 *   on, no alarm and no emergency; the emergency stops every axis and trips the servo-on ones
 *   (alarm, servo off) until their alarm is reset. A master's moves are copied to its slaves.
 * - interpolation (Ix, PmIx) moves the mapped axes together at the map's vector speed (or the first
 *   axis' speed; nemo_ixspd, which a bus file may replace, picks the map that holds the speed):
 *   lines over all mapped axes, arcs over the first two.
 * - list motion (Lmx): between LmxStart and LmxEnd the board's motion commands on the list's axes
 *   are queued and run one after the other, each after the delay LmxSetNextItemId set.
 * - node I/O: DIN inputs read the node's first DOUT outputs (channel by channel), DIO pins in input
 *   mode read the pin 8 apart, AIN channel i reads AOUT channel i in its range; logic inverts.
 * - positions: count = position / unit distance; feedback = command + the offset a feedback set
 *   makes. nemo_corr (bus file) applies position correction. */
#include <math.h>
#include <string.h>
#include <time.h>
#include "nemo.h"

enum { OP_MOVE, OP_LINE, OP_ARCA, OP_ARCP, OP_ARC3 };

static Board B[MAXB];
static int nB, loaded, emg, emgDecel;

static double now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec + t.tv_nsec * 1e-9;
}

/* ---- boards, slots, axes ---- */

static int gn(Grp *g) { return g->s ? g->s->npm : NSLOT; }

static Axis *gax(Grp *g, int i)
{
    if (g->s) return i >= 0 && i < g->s->npm ? &g->s->ax[i] : 0;
    return i >= 0 && i < NSLOT && g->b->slot[i].kind == SL_SERVO ? &g->b->slot[i].ax[0] : 0;
}

static void ax_init(Axis *x)
{
    int k;
    memset(x, 0, sizeof *x);
    x->master = -1; x->ratio = x->ud = x->us = 1; x->spdMode = 1; x->maxPps = 1000000;
    x->spd[0] = 10000; x->spd[1] = x->spd[2] = 100000;
    for (k = 0; k < 3; k++) {
        x->homeMode[k] = 1; x->homeSpd[k][0] = 5000; x->homeSpd[k][1] = x->homeSpd[k][2] = 50000;
    }
    x->homeRev = 1000;
}

static void map_init(Grp *g)
{
    int m;
    for (m = 0; m < NMAP; m++) {
        memset(&g->map[m], 0, sizeof g->map[m]);
        g->map[m].vec = g->map[m].spdMode = 1;
        g->map[m].spd[0] = 10000; g->map[m].spd[1] = g->map[m].spd[2] = 100000;
    }
}

/* A node's channels follow the loader: DOUT, DIN and DIO take 32 channels each (a DIO uses 16 of
 * them), AIN 8 and AOUT 4 analog channels, a servo module 2 pulse axes; indexers take nothing. */
static void node_init(Slot *s)
{
    Io *io = &s->io;
    int k, j, off = 0, dout = -1;
    memset(io->wire, 0xff, sizeof io->wire);
    for (k = 0; k < s->nmod && off < NCH; k++) {
        switch (s->mod[k]) {
        case M_DOUT: if (dout < 0) dout = off;
            for (j = 0; j < 32; j++) io->kind[off + j] = 2;
            off += 32; break;
        case M_DIN: for (j = 0; j < 32; j++) io->kind[off + j] = 1;
            off += 32; break;
        case M_DIO: for (j = 0; j < 16; j++) io->kind[off + j] = 3, io->wire[off + j] = off + (j ^ 8);
            off += 32; break;
        case M_AIN: if (io->nai + 8 <= NAI) io->nai += 8; break;
        case M_AOUT: if (io->nao + 4 <= NAO) io->nao += 4; break;
        case M_SERVO: if (s->npm + 2 <= NPM) s->npm += 2; break;
        }
    }
    /* DIN channel i reads channel i of the first DOUT */
    for (j = 0; j < NCH; j++)
        if (io->kind[j] == 1) io->wire[j] = dout >= 0 ? dout + j % 32 : -1;
    for (k = 0; k < s->npm; k++) ax_init(&s->ax[k]);
}

static void board_init(Board *b, const BoardDef *d)
{
    int i;
    memset(b, 0, sizeof *b);
    b->id = d->id; b->fwMs = d->fwMs; b->fwLs = d->fwLs; b->g.b = b;
    map_init(&b->g);
    for (i = 0; i < d->nslot; i++) {
        Slot *s = &b->slot[d->slot[i].slot];
        s->kind = d->slot[i].kind; s->nmod = d->slot[i].nmod;
        memcpy(s->mod, d->slot[i].mod, sizeof d->slot[i].mod);
        s->g.b = b; s->g.s = s;
        map_init(&s->g);
        if (s->kind == SL_SERVO) ax_init(&s->ax[0]);
        else node_init(s);
    }
}

static void halt(Axis *x, int code)
{
    x->mot = x->arc = 0; x->v = 0;
    if (code) x->stop = code;
}

static void upd(Axis *x, double t)
{
    if (!x->mot) return;
    if (x->mot == 2) x->p = x->from + x->v * (t - x->t0);
    else {
        double f = x->T > 0 ? (t - x->t0) / x->T : 1;
        if (f >= 1) {
            x->p = x->to;
            if (x->mot == 3) x->p = x->fo = 0, x->homed = 1;
            halt(x, 0);
        } else if (x->arc) x->p = x->c + x->r * (x->trig ? sin(x->a0 + x->sw * f) : cos(x->a0 + x->sw * f));
        else x->p = x->from + (x->to - x->from) * f;
    }
    if (x->slEn && x->p > x->slP) x->p = x->slP, halt(x, E_SLP);
    if (x->slEn && x->p < x->slN) x->p = x->slN, halt(x, E_SLN);
}

static void lists(Board *b, double t);

static void tick(Board *b)
{
    double t = now();
    int i, k;
    for (i = 0; i < NSLOT; i++) {
        Slot *s = &b->slot[i];
        for (k = 0; k < (s->kind == SL_SERVO ? 1 : s->npm); k++) upd(&s->ax[k], t);
    }
    lists(b, t);
}

static void reset_motion(Board *b)
{
    int i, k;
    for (i = 0; i < NSLOT; i++)
        for (k = 0; k < NPM; k++) {
            Axis *x = &b->slot[i].ax[k];
            halt(x, 0); x->alarm = x->servo = x->homed = x->stop = 0; x->p = x->fo = 0;
        }
    memset(b->lm, 0, sizeof b->lm);
}

static void reset_io(Board *b)
{
    int i;
    for (i = 0; i < NSLOT; i++) {
        Io *io = &b->slot[i].io;
        memset(io->latch, 0, sizeof io->latch);
        memset(io->aov, 0, sizeof io->aov); memset(io->aoc, 0, sizeof io->aoc);
    }
}

static Board *findb(int id)
{
    int i;
    for (i = 0; loaded && i < nB; i++) if (B[i].id == id) return &B[i];
    return 0;
}

static int fwb(int d, Board **b) { return (*b = findb(d)) ? 0 : E_NODEV; }

static int getb(int d, Board **b)
{
    if (!(*b = findb(d))) return E_NODEV;
    if ((*b)->held) return E_NOTAVAIL;
    tick(*b);
    return 0;
}

static int slot_of(int d, int a, Board **b, Slot **s)
{
    int e = getb(d, b);
    if (e) return e;
    if (a < 0 || a >= NSLOT) return E_PARAM;
    *s = &(*b)->slot[a];
    return (*s)->kind == SL_NONE ? E_NOCONN : 0;
}

static int sva(int d, int a, Board **b, Axis **x)
{
    Slot *s;
    int e = slot_of(d, a, b, &s);
    if (e) return e;
    if (s->kind != SL_SERVO) return E_NOSERVO;
    *x = &s->ax[0];
    return 0;
}

int nemo_sv(int d, int a, Slot **s, Axis **x)
{
    Board *b;
    int e = sva(d, a, &b, x);
    if (!e) *s = &b->slot[a];
    return e;
}

static int node(int d, int n, Slot **s)
{
    Board *b;
    int e = slot_of(d, n, &b, s);
    return e ? e : (*s)->kind == SL_NODE ? 0 : E_NONODE;
}

static int pm(int d, int n, int a, Slot **s, Axis **x)
{
    int e = node(d, n, s);
    if (e) return e;
    if (a < 0 || a >= (*s)->npm) return E_CHRANGE;
    *x = &(*s)->ax[a];
    return 0;
}

__attribute__((weak)) double nemo_corr(int d, int a, Slot *s, double pre) { return pre; }
__attribute__((weak)) Map *nemo_ixspd(Grp *g, int m) { return &g->map[m]; }

/* the torque StSetTorque last set, as an int (weak: RTEX reads it as a double) */
__attribute__((weak)) int StGetTorque(int d, int a, int *v)
{
    Slot *s;
    Axis *x;
    int e = nemo_sv(d, a, &s, &x);
    if (!e) *v = x->torque;
    return e;
}

/* servo axis a of board d as x (and its board b); pulse axis a of node n of board d as x (slot s) */
#define SV(fn, args, ...) int fn args { Board *b; Axis *x; int e = sva(d, a, &b, &x); if (e) return e; __VA_ARGS__; return 0; }
#define PM(fn, args, ...) int fn args { Slot *s; Axis *x; int e = pm(d, n, a, &s, &x); if (e) return e; __VA_ARGS__; return 0; }

/* ---- motion ---- */

static int canmove(Axis *x) { return emg ? E_EMG : x->alarm ? E_ALM : !x->servo ? E_SVOFF : x->mot ? E_RUN : 0; }
static double speed(Axis *x) { return x->spd[0] * x->ratio; }

static void go(Axis *x, int mot, double to, double sp, double t)
{
    x->mot = mot; x->arc = x->stop = 0;
    x->from = x->p; x->to = to; x->t0 = t;
    x->T = fabs(to - x->p) / sp;
    x->v = x->T > 0 ? (to - x->p) / x->T : 0;
}

/* the slaves of board axis i repeat its motion */
static void follow(Grp *g, int i)
{
    Axis *m = gax(g, i);
    int j;
    for (j = 0; !g->s && j < NSLOT; j++) {
        Axis *s = gax(g, j);
        if (!s || s == m || s->master != i) continue;
        s->mot = m->mot == 2 ? 2 : 1; s->arc = s->stop = 0;
        s->from = s->p; s->to = s->p + m->to - m->from; s->t0 = m->t0; s->T = m->T; s->v = m->v;
    }
}

static void halt_g(Grp *g, int i, int code)
{
    int j;
    for (j = 0; j < gn(g); j++) {
        Axis *x = gax(g, j);
        if (x && (j == i || (!g->s && x->master == i))) halt(x, code);
    }
}

static int busy(Grp *g, int mask)
{
    int i;
    for (i = 0; i < gn(g); i++) if ((mask >> i & 1) && gax(g, i) && gax(g, i)->mot) return 1;
    return 0;
}

/* a blocking command: the motion of the axes in mask (and of their slaves) ends at once */
static int settle(Grp *g, int mask)
{
    int i, e = 0;
    for (i = 0; i < gn(g); i++) {
        Axis *x = gax(g, i);
        if (!x || !x->mot || x->mot == 2 || !((mask >> i & 1) || (x->master >= 0 && (mask >> x->master & 1)))) continue;
        upd(x, INFINITY);
        if (x->stop && (mask >> i & 1)) e = x->stop;
    }
    return e;
}

static int jog(Grp *g, int i, int dir)
{
    Axis *x = gax(g, i);
    int e = canmove(x);
    if (e) return e;
    if (speed(x) <= 0) return E_SPEED;
    go(x, 2, x->p, 1, now());
    x->v = dir > 0 ? speed(x) : -speed(x);     /* 1 plus; 0 or -1 minus */
    follow(g, i);
    return 0;
}

static int home(Grp *g, int i, int blk)
{
    Axis *x = gax(g, i);
    int e = canmove(x);
    if (e) return e;
    if (x->homeSpd[0][0] <= 0) return E_SPEED;
    x->homed = 0;
    go(x, 3, 0, x->homeSpd[0][0], now());
    follow(g, i);
    return blk ? settle(g, 1 << i) : 0;
}

static void override(Axis *x)
{
    if (speed(x) <= 0) return;
    if (x->mot == 1) go(x, 1, x->to, speed(x), now());
    else if (x->mot == 2) x->from = x->p, x->t0 = now(), x->v = x->v < 0 ? -speed(x) : speed(x);
}

static int nbits(int m) { int n = 0; for (; m; m &= m - 1) n++; return n; }

static int mask_axes(Grp *g, int mask, int *ax)
{
    int i, n = 0;
    for (i = 0; i < gn(g); i++) if (mask >> i & 1) ax[n++] = i;
    return n;
}

static void path(Axis *x, double to, double T, double t)
{
    x->mot = 4; x->stop = 0;
    x->from = x->p; x->to = to; x->t0 = t; x->T = T;
    x->v = T > 0 ? (to - x->p) / T : 0;
}

static double sweep(double a, int ccw)
{
    if (ccw) while (a <= 0) a += 2 * M_PI;
    else while (a >= 0) a -= 2 * M_PI;
    return a;
}

/* runs a move (axis c->i) or a line or arc (map c->i) now */
static int run(Grp *g, Cmd *c)
{
    double t = now(), sp, to[8], len = 0, sx, sy, o, cx, cy, ex = 0, ey = 0, sw, r, a0, T;
    int ax[NSLOT], n, k, e, exact = 0;
    Map *m = &g->map[c->i];
    Axis *X, *Y;
    if (c->op == OP_MOVE) {
        X = gax(g, c->i);
        if ((e = canmove(X))) return e;
        if (speed(X) <= 0) return E_SPEED;
        go(X, 1, c->abs ? c->a[0] : X->p + c->a[0], speed(X), t);
        follow(g, c->i);
        return 0;
    }
    if (!(n = mask_axes(g, m->mask, ax))) return E_IXMAP;
    for (k = 0; k < n; k++) if ((e = canmove(gax(g, ax[k])))) return e;
    m = nemo_ixspd(g, c->i);
    sp = m->vec ? m->spd[0] : speed(gax(g, ax[0]));
    if (sp <= 0) return E_SPEED;
    if (c->op == OP_LINE) {
        for (k = 0; k < n; k++) {
            X = gax(g, ax[k]);
            to[k] = k >= c->n ? X->p : c->abs ? c->a[k] : X->p + c->a[k];
            len += (to[k] - X->p) * (to[k] - X->p);
        }
        for (k = 0; k < n; k++) path(gax(g, ax[k]), to[k], sqrt(len) / sp, t);
        return 0;
    }
    if (n < 2) return E_IXMAP;
    X = gax(g, ax[0]); Y = gax(g, ax[1]);
    sx = X->p; sy = Y->p; o = c->abs ? 0 : 1;
    cx = c->a[0] + o * sx; cy = c->a[1] + o * sy;
    if (c->op == OP_ARCA) sw = c->a[2] * M_PI / 180;
    else if (c->op == OP_ARCP) {
        ex = c->a[2] + o * sx; ey = c->a[3] + o * sy; exact = 1;
        sw = sweep(atan2(ey - cy, ex - cx) - atan2(sy - cy, sx - cx), c->a[4] != 0);
    } else {    /* through (cx, cy) to (qx, qy) */
        double bx = cx, by = cy, qx = c->a[2] + o * sx, qy = c->a[3] + o * sy;
        double dd = 2 * (sx * (by - qy) + bx * (qy - sy) + qx * (sy - by));
        double s2 = sx * sx + sy * sy, b2 = bx * bx + by * by, q2 = qx * qx + qy * qy;
        int ccw = (bx - sx) * (qy - by) - (by - sy) * (qx - bx) > 0;
        if (fabs(dd) < 1e-12) return E_PARAM;
        cx = (s2 * (by - qy) + b2 * (qy - sy) + q2 * (sy - by)) / dd;
        cy = (s2 * (qx - bx) + b2 * (sx - qx) + q2 * (bx - sx)) / dd;
        sw = sweep(atan2(qy - cy, qx - cx) - atan2(sy - cy, sx - cx), ccw);
        if (c->a[4] != 0) sw = (ccw ? 1 : -1) * fabs(c->a[4]) * M_PI / 180;
        else ex = qx, ey = qy, exact = 1;
    }
    r = hypot(sx - cx, sy - cy); a0 = atan2(sy - cy, sx - cx);
    if (!exact) ex = cx + r * cos(a0 + sw), ey = cy + r * sin(a0 + sw);
    T = fabs(sw) * r / sp;
    for (k = 0; k < 2; k++) {
        Axis *x = k ? Y : X;
        path(x, k ? ey : ex, T, t);
        x->arc = 1; x->trig = k; x->c = k ? cy : cx; x->r = r; x->a0 = a0; x->sw = sw; x->v = sp;
    }
    return 0;
}

static int cmask(Grp *g, Cmd *c) { return c->op == OP_MOVE ? 1 << c->i : g->map[c->i].mask; }

/* queues the command on a recording list of the board, or runs it */
static int submit(Grp *g, Cmd *c, int blk)
{
    int l, e;
    for (l = 0; !g->s && l < 8; l++) {
        List *L = &g->b->lm[l];
        if (!L->rec || !(L->mask & cmask(g, c))) continue;
        if (L->t >= 64) return E_QFULL;
        if (L->h == L->t && !L->busy) L->tf = now();
        c->delay = L->delay; L->delay = 0;
        L->q[L->t++] = *c;
        return 0;
    }
    if ((e = run(g, c))) return e;
    return blk ? settle(g, cmask(g, c)) : 0;
}

static void lists(Board *b, double t)
{
    int l;
    for (l = 0; l < 8; l++) {
        List *L = &b->lm[l];
        if (L->busy) {
            if (busy(&b->g, L->bmask)) continue;
            L->busy = 0; L->done++; L->tf = t;
        }
        if (L->h >= L->t) { L->h = L->t = 0; continue; }
        if (L->susp || t < L->tf + L->q[L->h].delay) continue;
        L->bmask = cmask(&b->g, &L->q[L->h]);
        if (run(&b->g, &L->q[L->h++])) L->done++, L->tf = t;
        else L->busy = 1;
    }
}

static int move(Grp *g, int i, double v, int abs, int blk)
{
    Cmd c = { OP_MOVE, i, abs, 1, { v } };
    return submit(g, &c, blk);
}

/* multi-axis: op 0 move, 1 move to, 2 jog, 3 stop */
static int mx(Grp *g, int n, const int *ax, const double *v, const int *dir, int op)
{
    int k, e;
    if (n < 1 || n > gn(g)) return E_MXNUM;
    for (k = 0; k < n; k++) {
        if (!gax(g, ax[k])) return E_PARAM;
        if (op < 3 && (e = canmove(gax(g, ax[k])))) return e;
    }
    for (k = 0; k < n; k++) {
        e = op == 2 ? jog(g, ax[k], dir[k]) : op == 3 ? (halt_g(g, ax[k], 0), 0) : move(g, ax[k], v[k], op, 0);
        if (e) return e;
    }
    return 0;
}

static int mxdone(Grp *g, int n, const int *ax, int *done)
{
    int k;
    if (n < 1 || n > gn(g)) return E_MXNUM;
    for (k = 0; k < n; k++) if (!gax(g, ax[k])) return E_PARAM;
    for (*done = 1, k = 0; k < n; k++) if (gax(g, ax[k])->mot) *done = 0;
    return 0;
}

static int ix(Grp *g, int m, int op, int abs, int n, const double *a, int blk)
{
    Cmd c = { op, m, abs, n };
    if (!g->map[m].mask) return E_IXMAP;
    memcpy(c.a, a, n * sizeof *a);
    return submit(g, &c, blk);
}

static int mapaxes(Grp *g, int m, int mask)
{
    int ax[NSLOT], n = mask_axes(g, mask, ax), k;
    if (!mask || n > 8 || n != nbits(mask)) return E_IXMAP;
    for (k = 0; k < n; k++) if (!gax(g, ax[k])) return E_IXMAP;
    g->map[m].mask = mask;
    return 0;
}

static void ixstop(Grp *g, int m)
{
    int ax[NSLOT], n = mask_axes(g, g->map[m].mask, ax), k;
    for (k = 0; k < n; k++) halt_g(g, ax[k], 0);
}

static int ixg(int d, int m, Grp **g)
{
    Board *b;
    int e = getb(d, &b);
    if (e) return e;
    *g = &b->g;
    return m < 0 || m >= NMAP ? E_IXIDX : 0;
}

static int pmg(int d, int n, int m, Grp **g)
{
    Slot *s;
    int e = node(d, n, &s);
    if (e) return e;
    *g = &s->g;
    return m < 0 || m >= NMAP ? E_IXIDX : 0;
}

#define IX(fn, args, ...) int fn args { Grp *g; int e = ixg(d, m, &g); if (e) return e; __VA_ARGS__; }
#define PMIX(fn, args, ...) int fn args { Grp *g; int e = pmg(d, n, m, &g); if (e) return e; __VA_ARGS__; }

static int mio(Axis *x)
{
    return x->alarm | (x->slEn && x->p >= x->slP) << 1 | (x->slEn && x->p <= x->slN) << 2
         | (fabs(x->p) < fabs(x->ud) / 2) << 3 | !x->mot << 5 | x->servo << 6 | !x->alarm << 7 | emg << 9;
}

static double pos(Axis *x, int src) { return src ? x->p + x->fo : x->p; }

static int setpos(Axis *x, int src, double v)
{
    if (x->mot) return E_RUN;
    if (src) x->fo = v - x->p;
    else x->p = v;
    return 0;
}

static int speed_t(Axis *x, int mode, double w, double at, double dt)
{
    if (w <= 0 || at <= 0 || dt <= 0) return E_SPEED;
    x->spdMode = mode; x->spd[0] = w; x->spd[1] = w / at; x->spd[2] = w / dt;
    return 0;
}

static double tm(Axis *x, int k) { return x->spd[k] > 0 ? x->spd[0] / x->spd[k] : 0; }

/* ---- device ---- */

int GnLoadDevice(int *numDevices, int *vidList, int *numAxes)
{
    int i, k;
    memset(B, 0, sizeof B);
    nB = emg = emgDecel = 0; *numAxes = 0;
    for (i = 0; i < nemo_nboards && i < MAXB; i++, nB++) {
        board_init(&B[nB], &nemo_boards[i]);
        vidList[nB] = B[nB].id;
        for (k = 0; k < NSLOT; k++) *numAxes += B[nB].slot[k].kind == SL_SERVO;
    }
    loaded = 1; *numDevices = nB;
    return 0;
}

int GnUnloadDevice(void) { loaded = 0; return 0; }

int GnGetAxisMap(int d, int *mask)
{
    Board *b;
    int e = getb(d, &b), i;
    if (e) return e;
    for (*mask = i = 0; i < NSLOT; i++) if (b->slot[i].kind != SL_NONE) *mask |= 1 << i;
    return 0;
}

int GnGetNodeInfo(int d, int a, SlaveInfo *si)
{
    Board *b;
    Slot *s;
    int e = slot_of(d, a, &b, &s), k;
    if (e) return e;
    memset(si, 0, sizeof *si);
    if (s->kind != SL_NODE) return 0;
    si->nSlaveType = 1;
    for (k = 0; k < s->nmod; k++) si->ModuleType[k] = s->mod[k], si->nNumModule += s->mod[k] != M_INDEXER;
    return 0;
}

int GnGetCommStates(int d, int a, int id, int *v)
{
    Board *b;
    int e = getb(d, &b);
    if (e) return e;
    if (a < 0 || a >= NSLOT || id != 0) return E_PARAM;
    *v = b->slot[a].kind != SL_NONE;
    return 0;
}

int GnSetEmergencyAll(int isDecelStop, int on)
{
    int i, k, j;
    if (!loaded) return E_NODEV;
    emg = on != 0; emgDecel = isDecelStop;
    for (i = 0; emg && i < nB; i++) {
        tick(&B[i]);
        for (k = 0; k < NSLOT; k++)
            for (j = 0; j < NPM; j++) {
                Axis *x = &B[i].slot[k].ax[j];
                halt(x, x->mot ? E_EMG : 0);
                if (x->servo) x->alarm = 1, x->servo = 0;
            }
    }
    return 0;
}

int GnGetEmergencyAll(int *isDecelStop, int *on)
{
    if (!loaded) return E_NODEV;
    *isDecelStop = emgDecel; *on = emg;
    return 0;
}

int GnResetDevice(int d, int mask)
{
    Board *b;
    int e = getb(d, &b);
    if (!e && mask) reset_motion(b);
    return e;
}

int GnResetComm(int d)
{
    Board *b;
    int e = getb(d, &b);
    if (!e) reset_io(b);
    return e;
}

/* firmware: reset holds the board (calls fail) until released, which restarts its motion and I/O;
 * frames download in update mode and verify against what was downloaded */
int AdvFwSystemReset(int d, int reset)
{
    Board *b;
    int e = fwb(d, &b);
    if (e) return e;
    if (reset || b->held) {
        reset_motion(b); reset_io(b);
        b->upd = b->fwu[0] = b->fwu[1] = 0;
    }
    b->held = reset != 0;
    return 0;
}

int AdvFwGetSystemState(int d, int *state)
{
    Board *b;
    int e = fwb(d, &b);
    if (!e) *state = b->held ? 2 : b->upd;
    return e;
}

int AdvFwGetVersion(int d, int *ms, int *ls)
{
    Board *b;
    int e = getb(d, &b);
    if (!e) *ms = b->fwMs, *ls = b->fwLs;
    return e;
}

int AdvFwUpdateMode(int d, int on)
{
    Board *b;
    int e = getb(d, &b);
    if (e) return e;
    if ((b->upd = on != 0)) memset(b->fw, 0, sizeof b->fw);
    return 0;
}

static int frame(int d, int type, const unsigned *data, int size, int verify)
{
    Board *b;
    unsigned h = 2166136261u;
    int e = getb(d, &b), i;
    if (e) return e;
    if (!b->upd || type < 0 || type > 3 || size <= 0 || !data) return E_PARAM;
    for (i = 0; i < size; i++) h = (h ^ data[i]) * 16777619u;
    if (verify) return b->fw[type][0] == h && b->fw[type][1] == (unsigned)size ? 0 : -1;
    b->fw[type][0] = h; b->fw[type][1] = size;
    return 0;
}

int AdvFwDnFrame(int d, int type, const unsigned *data, int size) { return frame(d, type, data, size, 0); }
int AdvFwDnFrameVerify(int d, int type, const unsigned *data, int size) { return frame(d, type, data, size, 1); }

int AdvFwSetBootFlag(int d, int v) { Board *b; int e = getb(d, &b); if (!e) b->boot = v; return e; }
int AdvFwGetBootFlag(int d, int *v) { Board *b; int e = getb(d, &b); if (!e) *v = b->boot; return e; }

/* the host writes the request bit (0), the board answers it in the answer bit (1) */
int AdvFwSetFwuBit(int d, int isAnswer, int v)
{
    Board *b;
    int e = getb(d, &b);
    if (e) return e;
    if (isAnswer < 0 || isAnswer > 1) return E_PARAM;
    b->fwu[isAnswer] = v;
    if (!isAnswer) b->fwu[1] = v;
    return 0;
}

int AdvFwGetFwuBit(int d, int isAnswer, int *v)
{
    Board *b;
    int e = getb(d, &b);
    if (e) return e;
    if (isAnswer < 0 || isAnswer > 1) return E_PARAM;
    *v = b->fwu[isAnswer];
    return 0;
}

/* ---- list motion ---- */

static int lmx(int d, int l, List **L, Board **b)
{
    int e = getb(d, b);
    if (e) return e;
    if (l < 0 || l >= 8) return E_LMMAP;
    *L = &(*b)->lm[l];
    return 0;
}

#define LM(fn, args, ...) int fn args { Board *b; List *L; int e = lmx(d, l, &L, &b); if (e) return e; __VA_ARGS__; return 0; }

LM(LmxStart, (int d, int l, int mode, int mask),
   int i;
   if (!mask) return E_LMMAP;
   for (i = 0; i < NSLOT; i++) if ((mask >> i & 1) && !gax(&b->g, i)) return E_LMMAP;
   L->rec = 1; L->mask = mask; L->susp = 0; L->done = 0; L->delay = 0)
LM(LmxEnd, (int d, int l), L->rec = 0)
LM(LmxSuspend, (int d, int l, int mode), L->susp = 1)
LM(LmxResume, (int d, int l, int mode), L->susp = 0)
LM(LmxGetStates, (int d, int l, int id, int *v),
   if (id < 0 || id > 2) return E_PARAM;
   *v = id == 0 ? (L->susp ? 2 : L->busy || L->h < L->t) : id == 1 ? L->done : L->t - L->h)
/* seqID: >= 0 wait in us; -1000 - delay: wait delay us; -1001 end this list; -1002 end all lists */
LM(LmxSetNextItemId, (int d, int l, int seq),
   if (seq == -1001 || seq == -1002) {
       int k;
       for (k = 0; k < 8; k++) if (seq == -1002 || k == l) b->lm[k].rec = 0, b->lm[k].h = b->lm[k].t = 0;
   } else L->delay = (seq >= 0 ? seq : seq < -1002 ? -1000 - seq : 0) * 1e-6)

/* ---- servo axes ---- */

SV(GnSetServoOn, (int d, int a, int on),
   if (on && x->alarm) return E_ALM;
   if (!(x->servo = on != 0)) halt_g(&b->g, a, 0))
SV(GnGetServoOn, (int d, int a, int *on), *on = x->servo)
SV(GnSetAlarmRes, (int d, int a), if (emg) return E_EMG; x->alarm = 0)
SV(GnSetControlMode, (int d, int a, int v), if (v < 0 || v > 2) return E_CTRL; x->ctrl = v)
SV(GnGetControlMode, (int d, int a, int *v), *v = x->ctrl)
SV(GnSetABSMode, (int d, int a, int v), x->absMode = v)
SV(GnGetABSMode, (int d, int a, int *v), *v = x->absMode)
SV(GnSetABSHome, (int d, int a), if (x->mot) return E_RUN; x->p = x->fo = 0)
SV(GnSetPositionTorqueMode, (int d, int a, int v), x->ptMode = v)
SV(GnGetPositionTorqueMode, (int d, int a, int *v), *v = x->ptMode)
SV(GnSetParam, (int d, int a, int id1, int v1, int id2, int v2),
   if (id1 < 0 || id1 >= NPARAM || id2 < 0 || id2 >= NPARAM) return E_RANGE;
   x->param[id1] = v1; x->param[id2] = v2)
SV(GnGetParam, (int d, int a, int id1, int *v1, int id2, int *v2),
   if (id1 < 0 || id1 >= NPARAM || id2 < 0 || id2 >= NPARAM) return E_RANGE;
   *v1 = x->param[id1]; *v2 = x->param[id2])

SV(CfgSetUnitDist, (int d, int a, double v), if (v == 0) return E_UNIT0; x->ud = v)
SV(CfgGetUnitDist, (int d, int a, double *v), *v = x->ud)
SV(CfgSetUnitSpeed, (int d, int a, double v), if (v == 0) return E_UNIT0; x->us = v)
SV(CfgGetUnitSpeed, (int d, int a, double *v), *v = x->us)
SV(CfgSetMioProperty, (int d, int a, int id, int v), if (id < 0 || id >= 32) return E_MIOID; x->mio[id] = v)
SV(CfgGetMioProperty, (int d, int a, int id, int *v), if (id < 0 || id >= 32) return E_MIOID; *v = x->mio[id])
SV(CfgSetSoftLimit, (int d, int a, int en, double n, double p), x->slEn = en; x->slN = n; x->slP = p)
SV(CfgGetSoftLimit, (int d, int a, int *en, double *n, double *p), *en = x->slEn; *n = x->slN; *p = x->slP)
SV(CfgSetSpeedPattern, (int d, int a, int mode, double w, double ac, double dc, double in, double en),
   if (w <= 0 || ac <= 0 || dc <= 0) return E_SPEED;
   x->spdMode = mode; x->spd[0] = w; x->spd[1] = ac; x->spd[2] = dc; x->spd[3] = in; x->spd[4] = en)
SV(CfgGetSpeedPattern, (int d, int a, int *mode, double *w, double *ac, double *dc, double *in, double *en),
   *mode = x->spdMode; *w = x->spd[0]; *ac = x->spd[1]; *dc = x->spd[2]; *in = x->spd[3]; *en = x->spd[4])
SV(CfgSetSpeedPattern_T, (int d, int a, int mode, double w, double at, double dt, double in, double en),
   if ((e = speed_t(x, mode, w, at, dt))) return e; x->spd[3] = in; x->spd[4] = en)
SV(CfgGetSpeedPattern_T, (int d, int a, int *mode, double *w, double *at, double *dt, double *in, double *en),
   *mode = x->spdMode; *w = x->spd[0]; *at = tm(x, 1); *dt = tm(x, 2); *in = x->spd[3]; *en = x->spd[4])

SV(StGetPosition, (int d, int a, int src, double *v), *v = nemo_corr(d, a, &b->slot[a], pos(x, src)))
SV(StSetPosition, (int d, int a, int src, double v), return setpos(x, src, v))
SV(StGetCount, (int d, int a, int src, int *v), *v = (int)lround(nemo_corr(d, a, &b->slot[a], pos(x, src)) / x->ud))
SV(StSetCount, (int d, int a, int src, int v), return setpos(x, src, v * x->ud))
SV(StGetSpeed, (int d, int a, int src, double *v), *v = x->mot ? x->v : 0)
SV(StSetTorque, (int d, int a, int v), x->torque = v)
SV(StSetTorqueLimit, (int d, int a, int dir, int v), if (dir < 0 || dir > 1) return E_PARAM; x->tqLim[dir] = v)
SV(StGetTorqueLimit, (int d, int a, int dir, int *v), if (dir < 0 || dir > 1) return E_PARAM; *v = x->tqLim[dir])
SV(StSetTorqueVelLimit, (int d, int a, int v), x->tqVel = v)
SV(StGetTorqueVelLimit, (int d, int a, int *v), *v = x->tqVel)
SV(StSetVelocity, (int d, int a, int v), x->vel = v)
SV(StGetVelocity, (int d, int a, int *v), *v = x->vel)
SV(StReadMioStatuses, (int d, int a, int *v), *v = mio(x))
SV(StSxReadMotionState, (int d, int a, int *v), *v = x->mot)

SV(HomeSetConfig, (int d, int a, int id, int v), if (id < 0 || id >= 8) return E_PARAM; x->home[id] = v)
SV(HomeGetConfig, (int d, int a, int id, int *v), if (id < 0 || id >= 8) return E_PARAM; *v = x->home[id])
SV(HomeSetOffset, (int d, int a, double v), x->homeOfs = v)
SV(HomeGetOffset, (int d, int a, double *v), *v = x->homeOfs)
SV(HomeSetSpeedPattern, (int d, int a, int ph, int mode, double w, double ac, double dc),
   if (ph < 0 || ph > 2) return E_PARAM;
   if (w <= 0) return E_SPEED;
   x->homeMode[ph] = mode; x->homeSpd[ph][0] = w; x->homeSpd[ph][1] = ac; x->homeSpd[ph][2] = dc)
SV(HomeGetSpeedPattern, (int d, int a, int ph, int *mode, double *w, double *ac, double *dc),
   if (ph < 0 || ph > 2) return E_PARAM;
   *mode = x->homeMode[ph]; *w = x->homeSpd[ph][0]; *ac = x->homeSpd[ph][1]; *dc = x->homeSpd[ph][2])
SV(HomeSetSuccess, (int d, int a, int v), x->homed = v)
SV(HomeGetSuccess, (int d, int a, int *v), *v = x->homed)
SV(HomeIsBusy, (int d, int a, int *v), *v = x->mot == 3)
SV(HomeMove, (int d, int a, int blk), return home(&b->g, a, blk))
SV(HomeMoveStart, (int d, int a), return home(&b->g, a, 0))

SV(MsRegisterSlave, (int d, int a, int m),
   if (m == a) return E_MSSAME;
   if (!gax(&b->g, m)) return E_MSAXIS;
   x->master = m)
SV(MsUnregisterSlave, (int d, int a), x->master = -1)
SV(MsGetMasterAxis, (int d, int a, int *m), *m = x->master)

SV(SxMove, (int d, int a, double v, int blk), return move(&b->g, a, v, 0, blk))
SV(SxMoveStart, (int d, int a, double v), return move(&b->g, a, v, 0, 0))
SV(SxMoveTo, (int d, int a, double v, int blk), return move(&b->g, a, v, 1, blk))
SV(SxMoveToStart, (int d, int a, double v), return move(&b->g, a, v, 1, 0))
SV(SxVMoveStart, (int d, int a, int dir), return jog(&b->g, a, dir))
SV(SxStop, (int d, int a), halt_g(&b->g, a, 0))
SV(SxStopEmg, (int d, int a), halt_g(&b->g, a, 0))
SV(SxIsDone, (int d, int a, int *v), *v = !x->mot)
SV(OverrideSpeedSet, (int d, int a), override(x))

#define MX(fn, args, ...) int fn args { Board *b; int e = getb(d, &b); if (e) return e; __VA_ARGS__; }
MX(MxMoveStart, (int d, int n, const int *ax, const double *v), return mx(&b->g, n, ax, v, 0, 0))
MX(MxMoveToStart, (int d, int n, const int *ax, const double *v), return mx(&b->g, n, ax, v, 0, 1))
MX(MxVMoveStart, (int d, int n, const int *ax, const int *dir), return mx(&b->g, n, ax, 0, dir, 2))
MX(MxStop, (int d, int n, const int *ax), return mx(&b->g, n, ax, 0, 0, 3))
MX(MxStopEmg, (int d, int n, const int *ax), return mx(&b->g, n, ax, 0, 0, 3))
MX(MxIsDone, (int d, int n, const int *ax, int *done), return mxdone(&b->g, n, ax, done))

IX(IxMapAxes, (int d, int m, int mask, int mode), if ((e = mapaxes(g, m, mask))) return e; g->map[m].mode = mode; return 0)
IX(IxUnMapAxes, (int d, int m), g->map[m].mask = 0; return 0)
IX(IxSetSpeedPattern, (int d, int m, int vec, int mode, double w, double ac, double dc, double in, double en),
   Map *p = &g->map[m];
   if (w <= 0) return E_SPEED;
   p->vec = vec; p->spdMode = mode; p->spd[0] = w; p->spd[1] = ac; p->spd[2] = dc; p->spd[3] = in; p->spd[4] = en;
   return 0)
IX(IxGetSpeedPattern, (int d, int m, int *vec, int *mode, double *w, double *ac, double *dc, double *in, double *en),
   Map *p = &g->map[m];
   *vec = p->vec; *mode = p->spdMode; *w = p->spd[0]; *ac = p->spd[1]; *dc = p->spd[2]; *in = p->spd[3]; *en = p->spd[4];
   return 0)
IX(IxIsDone, (int d, int m, int *done), *done = !busy(g, g->map[m].mask); return 0)
IX(IxStop, (int d, int m, int wait, int blk), ixstop(g, m); return 0)
IX(IxStopEmg, (int d, int m), ixstop(g, m); return 0)
IX(IxLine, (int d, int m, const double *v, int blk), return ix(g, m, OP_LINE, 0, nbits(g->map[m].mask), v, blk))
IX(IxLineStart, (int d, int m, const double *v), return ix(g, m, OP_LINE, 0, nbits(g->map[m].mask), v, 0))
IX(IxLineTo, (int d, int m, const double *v, int blk), return ix(g, m, OP_LINE, 1, nbits(g->map[m].mask), v, blk))
IX(IxLineToStart, (int d, int m, const double *v), return ix(g, m, OP_LINE, 1, nbits(g->map[m].mask), v, 0))
IX(IxArcA, (int d, int m, double cx, double cy, double ang, int blk), return ix(g, m, OP_ARCA, 0, 3, (double[]){ cx, cy, ang }, blk))
IX(IxArcAStart, (int d, int m, double cx, double cy, double ang), return ix(g, m, OP_ARCA, 0, 3, (double[]){ cx, cy, ang }, 0))
IX(IxArcATo, (int d, int m, double cx, double cy, double ang, int blk), return ix(g, m, OP_ARCA, 1, 3, (double[]){ cx, cy, ang }, blk))
IX(IxArcAToStart, (int d, int m, double cx, double cy, double ang), return ix(g, m, OP_ARCA, 1, 3, (double[]){ cx, cy, ang }, 0))
IX(IxArcP, (int d, int m, double cx, double cy, double ex, double ey, int dir, int blk), return ix(g, m, OP_ARCP, 0, 5, (double[]){ cx, cy, ex, ey, dir }, blk))
IX(IxArcPStart, (int d, int m, double cx, double cy, double ex, double ey, int dir), return ix(g, m, OP_ARCP, 0, 5, (double[]){ cx, cy, ex, ey, dir }, 0))
IX(IxArcPTo, (int d, int m, double cx, double cy, double ex, double ey, int dir, int blk), return ix(g, m, OP_ARCP, 1, 5, (double[]){ cx, cy, ex, ey, dir }, blk))
IX(IxArcPToStart, (int d, int m, double cx, double cy, double ex, double ey, int dir), return ix(g, m, OP_ARCP, 1, 5, (double[]){ cx, cy, ex, ey, dir }, 0))
IX(IxArc3P, (int d, int m, const double *p2, const double *p3, double ang, int blk), return ix(g, m, OP_ARC3, 0, 5, (double[]){ p2[0], p2[1], p3[0], p3[1], ang }, blk))
IX(IxArc3PStart, (int d, int m, const double *p2, const double *p3, double ang), return ix(g, m, OP_ARC3, 0, 5, (double[]){ p2[0], p2[1], p3[0], p3[1], ang }, 0))
IX(IxArc3PTo, (int d, int m, const double *p2, const double *p3, double ang, int blk), return ix(g, m, OP_ARC3, 1, 5, (double[]){ p2[0], p2[1], p3[0], p3[1], ang }, blk))
IX(IxArc3PToStart, (int d, int m, const double *p2, const double *p3, double ang), return ix(g, m, OP_ARC3, 1, 5, (double[]){ p2[0], p2[1], p3[0], p3[1], ang }, 0))

/* ---- pulse axes of a node ---- */

PM(PmGnSetServoOn, (int d, int n, int a, int on),
   if (on && x->alarm) return E_ALM;
   if (!(x->servo = on != 0)) halt(x, 0))
PM(PmGnGetServoOn, (int d, int n, int a, int *on), *on = x->servo)
PM(PmGnAlarmReset, (int d, int n, int a, int reset), if (reset && emg) return E_EMG; if (reset) x->alarm = 0)
PM(PmCfgSetCtrlMode, (int d, int n, int a, int v), x->ctrl = v)
PM(PmCfgGetCtrlMode, (int d, int n, int a, int *v), *v = x->ctrl)
PM(PmCfgSetFilter, (int d, int n, int a, int v), x->filter = v)
PM(PmCfgGetFilter, (int d, int n, int a, int *v), *v = x->filter)
PM(PmCfgSetFilterAB, (int d, int n, int a, int t, int v), if (t < 0 || t > 1) return E_PARAM; x->filterAB[t] = v)
PM(PmCfgGetFilterAB, (int d, int n, int a, int t, int *v), if (t < 0 || t > 1) return E_PARAM; *v = x->filterAB[t])
PM(PmCfgSetInMode, (int d, int n, int a, int v, int rev), x->inMode = v; x->inRev = rev)
PM(PmCfgGetInMode, (int d, int n, int a, int *v, int *rev), *v = x->inMode; *rev = x->inRev)
PM(PmCfgSetInOutRatio, (int d, int n, int a, int v), x->ioRatio = v)
PM(PmCfgGetInOutRatio, (int d, int n, int a, int *v), *v = x->ioRatio)
PM(PmCfgSetOutMode, (int d, int n, int a, int v), x->outMode = v)
PM(PmCfgGetOutMode, (int d, int n, int a, int *v), *v = x->outMode)
PM(PmCfgSetMioProperty, (int d, int n, int a, int id, int v), if (id < 0 || id >= 32) return E_MIOID; x->mio[id] = v)
PM(PmCfgGetMioProperty, (int d, int n, int a, int id, int *v), if (id < 0 || id >= 32) return E_MIOID; *v = x->mio[id])
PM(PmCfgSetRingCntr, (int d, int n, int a, int t, int en, int max), if (t < 0 || t > 1) return E_PARAM; x->ring[t][0] = en; x->ring[t][1] = max)
PM(PmCfgGetRingCntr, (int d, int n, int a, int t, int *en, int *max), if (t < 0 || t > 1) return E_PARAM; *en = x->ring[t][0]; *max = x->ring[t][1])
PM(PmCfgSetSoftLimit, (int d, int n, int a, int en, double ln, double lp), x->slEn = en; x->slN = ln; x->slP = lp)
PM(PmCfgGetSoftLimit, (int d, int n, int a, int *en, double *ln, double *lp), *en = x->slEn; *ln = x->slN; *lp = x->slP)
PM(PmCfgSetSpeedPattern_T, (int d, int n, int a, int mode, double w, double at, double dt), return speed_t(x, mode, w, at, dt))
PM(PmCfgGetSpeedPattern_T, (int d, int n, int a, int *mode, double *w, double *at, double *dt),
   *mode = x->spdMode; *w = x->spd[0]; *at = tm(x, 1); *dt = tm(x, 2))
PM(PmCfgSetSpeedRange, (int d, int n, int a, int v), if (v <= 0) return E_SPEED; x->maxPps = v)
PM(PmCfgGetSpeedRange, (int d, int n, int a, int *v), *v = x->maxPps)
PM(PmCfgSetUnitDist, (int d, int n, int a, double v), if (v == 0) return E_UNIT0; x->ud = v)
PM(PmCfgGetUnitDist, (int d, int n, int a, double *v), *v = x->ud)
PM(PmCfgSetUnitSpeed, (int d, int n, int a, double v), if (v == 0) return E_UNIT0; x->us = v)
PM(PmCfgGetUnitSpeed, (int d, int n, int a, double *v), *v = x->us)
PM(PmSxSetOptIniSpeed, (int d, int n, int a, double v), x->spd[3] = v)
PM(PmSxGetOptIniSpeed, (int d, int n, int a, double *v), *v = x->spd[3])
PM(PmSxSetSpeedRatio, (int d, int n, int a, int mode, double r, int ar, int dr), if (r <= 0) return E_SPEED; x->ratio = r)

PM(PmHomeSetConfig, (int d, int n, int a, int mode, int dir, int ez, int esc, double ofs),
   x->home[0] = mode; x->home[1] = dir; x->home[3] = ez; x->home[4] = esc; x->homeOfs = ofs)
PM(PmHomeGetConfig, (int d, int n, int a, int *mode, int *dir, int *ez, int *esc, double *ofs),
   *mode = x->home[0]; *dir = x->home[1]; *ez = x->home[3]; *esc = x->home[4]; *ofs = x->homeOfs)
PM(PmHomeSetPosClrMode, (int d, int n, int a, int v), x->posClr = v)
PM(PmHomeGetPosClrMode, (int d, int n, int a, int *v), *v = x->posClr)
PM(PmHomeSetSpeedPattern, (int d, int n, int a, int mode, double w, double ac, double dc, double rev),
   if (w <= 0) return E_SPEED;
   x->homeMode[0] = mode; x->homeSpd[0][0] = w; x->homeSpd[0][1] = ac; x->homeSpd[0][2] = dc; x->homeRev = rev)
PM(PmHomeGetSpeedPattern, (int d, int n, int a, int *mode, double *w, double *ac, double *dc, double *rev),
   *mode = x->homeMode[0]; *w = x->homeSpd[0][0]; *ac = x->homeSpd[0][1]; *dc = x->homeSpd[0][2]; *rev = x->homeRev)
PM(PmHomeSetSuccess, (int d, int n, int a, int v), x->homed = v)
PM(PmHomeGetSuccess, (int d, int n, int a, int *v), *v = x->homed)
PM(PmHomeMoveStart, (int d, int n, int a), return home(&s->g, a, 0))

PM(PmStGetPosition, (int d, int n, int a, int src, double *v), *v = pos(x, src))
PM(PmStSetPosition, (int d, int n, int a, int src, double v), return setpos(x, src, v))
PM(PmStGetCount, (int d, int n, int a, int src, int *v),
   int c = (int)lround(pos(x, src) / x->ud), t = src != 0, max = x->ring[t][1];
   *v = x->ring[t][0] && max > 0 ? (c % max + max) % max : c)
PM(PmStSetCount, (int d, int n, int a, int src, int v), return setpos(x, src, v * x->ud))
PM(PmStGetSpeed, (int d, int n, int a, int src, double *v), *v = x->mot ? x->v : 0)
PM(PmStReadMIOStatus, (int d, int n, int a, int *v), *v = mio(x))
PM(PmStReadMotionState, (int d, int n, int a, int *v), *v = x->mot)

PM(PmSxMove, (int d, int n, int a, double v, int blk), return move(&s->g, a, v, 0, blk))
PM(PmSxMoveStart, (int d, int n, int a, double v), return move(&s->g, a, v, 0, 0))
PM(PmSxMoveTo, (int d, int n, int a, double v, int blk), return move(&s->g, a, v, 1, blk))
PM(PmSxMoveToStart, (int d, int n, int a, double v), return move(&s->g, a, v, 1, 0))
PM(PmSxVMoveStart, (int d, int n, int a, int dir), return jog(&s->g, a, dir))
PM(PmSxStop, (int d, int n, int a, int wait), halt(x, 0))
PM(PmSxStopEmg, (int d, int n, int a), halt(x, 0))
PM(PmSxIsDone, (int d, int n, int a, int *v), *v = !x->mot)
PM(PmOverrideSpeedSet, (int d, int n, int a), override(x))

/* multi-axis on a node: the axes are the set bits of mask, values in bit order */
static int pmx(int d, int n, int num, int mask, const double *v, int dirs, int op, int *done)
{
    Slot *s;
    int ax[NPM], dir[NPM], k, e = node(d, n, &s);
    if (e) return e;
    if (mask_axes(&s->g, mask, ax) != nbits(mask) || nbits(mask) != num) return E_MXNUM;
    for (k = 0; k < num; k++) dir[k] = dirs >> ax[k] & 1;
    return done ? mxdone(&s->g, num, ax, done) : mx(&s->g, num, ax, v, dir, op);
}

int PmMxMoveStart(int d, int n, int num, int mask, const double *v) { return pmx(d, n, num, mask, v, 0, 0, 0); }
int PmMxMoveToStart(int d, int n, int num, int mask, const double *v) { return pmx(d, n, num, mask, v, 0, 1, 0); }
int PmMxVMoveStart(int d, int n, int num, int mask, int dirs) { return pmx(d, n, num, mask, 0, dirs, 2, 0); }
int PmMxStop(int d, int n, int num, int mask, int wait) { return pmx(d, n, num, mask, 0, 0, 3, 0); }
int PmMxStopEmg(int d, int n, int num, int mask) { return pmx(d, n, num, mask, 0, 0, 3, 0); }
int PmMxIsDone(int d, int n, int num, int mask, int *done) { return pmx(d, n, num, mask, 0, 0, 0, done); }

PMIX(PmIxMapAxes, (int d, int n, int m, int mask), return mapaxes(g, m, mask))
PMIX(PmIxUnMapAxes, (int d, int n, int m), g->map[m].mask = 0; return 0)
PMIX(PmIxSetSpeedPattern, (int d, int n, int m, int vec, int mode, double w, double ac, double dc),
     Map *p = &g->map[m];
     if (w <= 0) return E_SPEED;
     p->vec = vec; p->spdMode = mode; p->spd[0] = w; p->spd[1] = ac; p->spd[2] = dc;
     return 0)
PMIX(PmIxGetSpeedPattern, (int d, int n, int m, int *vec, int *mode, double *w, double *ac, double *dc),
     Map *p = &g->map[m];
     *vec = p->vec; *mode = p->spdMode; *w = p->spd[0]; *ac = p->spd[1]; *dc = p->spd[2];
     return 0)
PMIX(PmIxIsDone, (int d, int n, int m, int *done), *done = !busy(g, g->map[m].mask); return 0)
PMIX(PmIxStop, (int d, int n, int m), ixstop(g, m); return 0)
PMIX(PmIxStopEmg, (int d, int n, int m), ixstop(g, m); return 0)
PMIX(PmIxLineStart, (int d, int n, int m, const double *v), return ix(g, m, OP_LINE, 0, nbits(g->map[m].mask), v, 0))
PMIX(PmIxLineToStart, (int d, int n, int m, const double *v), return ix(g, m, OP_LINE, 1, nbits(g->map[m].mask), v, 0))
PMIX(PmIxArcAStart, (int d, int n, int m, double cx, double cy, double ang), return ix(g, m, OP_ARCA, 0, 3, (double[]){ cx, cy, ang }, 0))
PMIX(PmIxArcAToStart, (int d, int n, int m, double cx, double cy, double ang), return ix(g, m, OP_ARCA, 1, 3, (double[]){ cx, cy, ang }, 0))
PMIX(PmIxArcPStart, (int d, int n, int m, double cx, double cy, double ex, double ey, int dir), return ix(g, m, OP_ARCP, 0, 5, (double[]){ cx, cy, ex, ey, dir }, 0))
PMIX(PmIxArcPToStart, (int d, int n, int m, double cx, double cy, double ex, double ey, int dir), return ix(g, m, OP_ARCP, 1, 5, (double[]){ cx, cy, ex, ey, dir }, 0))
PMIX(PmIxArc3PStart, (int d, int n, int m, double p2x, double p2y, double p3x, double p3y, double ang), return ix(g, m, OP_ARC3, 0, 5, (double[]){ p2x, p2y, p3x, p3y, ang }, 0))
PMIX(PmIxArc3PToStart, (int d, int n, int m, double p2x, double p2y, double p3x, double p3y, double ang), return ix(g, m, OP_ARC3, 1, 5, (double[]){ p2x, p2y, p3x, p3y, ang }, 0))

/* ---- node I/O ---- */

static int ioc(int d, int n, int ch, Io **io)
{
    Slot *s;
    int e = node(d, n, &s);
    if (e) return e;
    *io = &s->io;
    return ch >= 0 && ch < NCH && s->io.kind[ch] ? 0 : E_CHRANGE;
}

static int isout(Io *io, int ch) { return io->kind[ch] == 2 || (io->kind[ch] == 3 && io->mode[ch]); }

static int dget(Io *io, int ch)
{
    int w = io->wire[ch];
    if (isout(io, ch)) return io->latch[ch];
    return (w >= 0 && isout(io, w) ? io->latch[w] ^ io->logic[w] : 0) ^ io->logic[ch];
}

int DioGetOne(int d, int n, int ch, int *v) { Io *io; int e = ioc(d, n, ch, &io); if (!e) *v = dget(io, ch); return e; }

int DioPutOne(int d, int n, int ch, int v)
{
    Io *io;
    int e = ioc(d, n, ch, &io);
    if (e) return e;
    if (!isout(io, ch)) return E_DIDO;
    io->latch[ch] = v != 0;
    return 0;
}

int DioGetMulti(int d, int n, int off, int cnt, int *v)
{
    Io *io;
    unsigned m = 0;
    int k, e = cnt < 1 || cnt > 32 ? E_PARAM : 0;
    for (k = 0; !e && k < cnt; k++) if (!(e = ioc(d, n, off + k, &io))) m |= (unsigned)dget(io, off + k) << k;
    if (!e) *v = (int)m;
    return e;
}

int DioPutMulti(int d, int n, int off, int cnt, int v)
{
    Io *io;
    int k, e = cnt < 1 || cnt > 32 ? E_PARAM : 0;
    for (k = 0; !e && k < cnt; k++) if (!(e = ioc(d, n, off + k, &io)) && !isout(io, off + k)) e = E_DIDO;
    for (k = 0; !e && k < cnt; k++) io->latch[off + k] = v >> k & 1;
    return e;
}

int DioSetIomode(int d, int n, int ch, int mode)
{
    Io *io;
    int e = ioc(d, n, ch, &io);
    if (e) return e;
    if (io->kind[ch] != 3) return E_DIDO;
    io->mode[ch] = mode != 0;
    return 0;
}

int DioGetIomode(int d, int n, int ch, int *mode) { Io *io; int e = ioc(d, n, ch, &io); if (!e) *mode = isout(io, ch); return e; }
int DioSetLogic(int d, int n, int ch, int v) { Io *io; int e = ioc(d, n, ch, &io); if (!e) io->logic[ch] = v != 0; return e; }
int DioGetLogic(int d, int n, int ch, int *v) { Io *io; int e = ioc(d, n, ch, &io); if (!e) *v = io->logic[ch]; return e; }

/* range modes: 0 +-10 V, 1 +-5 V, 2 0-10 V, 3 0-5 V; 16-bit converters; currents 0-20 mA */
static const double rlo[4] = { -10, -5, 0, 0 }, rhi[4] = { 10, 5, 10, 5 };

static int aio(int d, int n, int ch, int out, Io **io)
{
    Slot *s;
    int e = node(d, n, &s);
    if (e) return e;
    *io = &s->io;
    return ch >= 0 && ch < (out ? s->io.nao : s->io.nai) ? 0 : E_CHRANGE;
}

static double aiv(Io *io, int ch)
{
    int r = io->airange[ch];
    double v = ch < io->nao ? io->aov[ch] : 0;
    return v < rlo[r] ? rlo[r] : v > rhi[r] ? rhi[r] : v;
}

int AiGetVolt(int d, int n, int ch, double *v) { Io *io; int e = aio(d, n, ch, 0, &io); if (!e) *v = aiv(io, ch); return e; }
int AiGetCurrent(int d, int n, int ch, double *v) { Io *io; int e = aio(d, n, ch, 0, &io); if (!e) *v = ch < io->nao ? io->aoc[ch] : 0; return e; }

int AiGetDigit(int d, int n, int ch, int *v)
{
    Io *io;
    int e = aio(d, n, ch, 0, &io), r;
    if (e) return e;
    r = io->airange[ch];
    *v = (int)lround((aiv(io, ch) - rlo[r]) / (rhi[r] - rlo[r]) * 65535);
    return 0;
}

int AiSetVoltRangeMode(int d, int n, int ch, int r)
{
    Io *io;
    int e = aio(d, n, ch, 0, &io);
    if (e) return e;
    if (r < 0 || r > 3) return E_RANGE;
    io->airange[ch] = r;
    return 0;
}

int AiGetVoltRangeMode(int d, int n, int ch, int *r) { Io *io; int e = aio(d, n, ch, 0, &io); if (!e) *r = io->airange[ch]; return e; }

int AoOutVolt(int d, int n, int ch, double v)
{
    Io *io;
    int e = aio(d, n, ch, 1, &io);
    if (e) return e;
    if (v < -10 || v > 10) return E_RANGE;
    io->aov[ch] = v;
    return 0;
}

int AoOutDigit(int d, int n, int ch, int v)
{
    Io *io;
    int e = aio(d, n, ch, 1, &io);
    if (e) return e;
    if (v < 0 || v > 65535) return E_RANGE;
    io->aov[ch] = -10 + 20.0 * v / 65535;
    return 0;
}

int AoOutCurrent(int d, int n, int ch, double v)
{
    Io *io;
    int e = aio(d, n, ch, 1, &io);
    if (e) return e;
    if (v < 0 || v > 20) return E_RANGE;
    io->aoc[ch] = v;
    return 0;
}
