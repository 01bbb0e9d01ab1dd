/* Stand-in for SSCNET3.dll (src/SSCNET3/SafeNativeMethods.cs), built with nemo.c: two LX540 boards.
 * Board 0: servo axes 0-7. Board 1: servo axes 0, 1 and 3 and an I/O node
 * at slot 4 (the SSCNET3 wrapper reads no node information, so its loader lists every bit of the
 * axis map as an axis, and the driver refuses servo calls on the node's bit). The I/O of an SSCNET3
 * board are its servo axes' motion I/O (StReadMioStatuses, nemo.c): alarm, soft limits, origin,
 * in-position, servo on, ready and emergency, all following the axis state. */
#include "nemo.h"

static const SlotDef lx540[] = {
    { 0, SL_SERVO }, { 1, SL_SERVO }, { 2, SL_SERVO }, { 3, SL_SERVO },
    { 4, SL_SERVO }, { 5, SL_SERVO }, { 6, SL_SERVO }, { 7, SL_SERVO },
};
static const SlotDef lx540b[] = {
    { 0, SL_SERVO }, { 1, SL_SERVO }, { 3, SL_SERVO }, { 4, SL_NODE, 2, { M_DIN, M_DOUT } },
};
const BoardDef nemo_boards[] = {
    { 0, 0x00000001, 0x00000003, 8, lx540 },    /* firmware 1.0.3.0 */
    { 1, 0x00020001, 0x00000004, 4, lx540b },   /* firmware 1.2.4.0 */
};
const int nemo_nboards = 2;

