/* Stand-in for the driver daemons (ceSDKDaemon, WelredexSWEcatDaemon, WelredexSAEcatDaemon) that
   ZalmeRex.GetInstalledDeviceList looks for by process name. It is built under each name and does
   nothing but stay alive until it is killed. */
#include <unistd.h>

int main(void)
{
    for (;;) pause();
    return 0;
}
