/* Stand-in for MLink2.dll (src/MLink2/SafeNativeMethods.cs), built with nemo.c: the LX530S board
 * and what differs on MLink2: the pulse nodes have no interpolation speed of
 * their own (MLink2 has no PmIxSetSpeedPattern), so a node's map k runs at the speed pattern that
 * IxSetSpeedPattern gave the board's map k. */
#include "nemo.h"

static const SlotDef lx530s[] = {
    { 0, SL_SERVO }, { 1, SL_SERVO }, { 2, SL_SERVO }, { 3, SL_SERVO },
    { 4, SL_NODE, 1, { M_SERVO } },                             /* pulse node: pulse axes 0, 1 */
    { 5, SL_NODE, 2, { M_DOUT, M_DIN } },                       /* DO 0-31, DI 32-63 */
    { 6, SL_NODE, 3, { M_DIO, M_AIN, M_AOUT } },                /* DIO 0-15, AI 0-7, AO 0-3 */
};
const BoardDef nemo_boards[] = { { 0, 0x00000001, 0x00020000, 7, lx530s } };  /* firmware 1.0.0.2 */
const int nemo_nboards = 1;

Map *nemo_ixspd(Grp *g, int m) { return &g->b->g.map[m]; }
