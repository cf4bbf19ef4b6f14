/* Заглушка для линий модема (DTR/RTS) настоящего COM-порта: библиотека для LD_PRELOAD.
   SerialPort в Mono при открытии выставляет DTR/RTS (TIOCMBIS/TIOCMBIC), а псевдотерминал (socat)
   отвечает ENOTTY; здесь на TIOCMBIS, TIOCMBIC, TIOCMGET и TIOCMSET в этом случае возвращается 0.
   Сборка: gcc -shared -fPIC -o ptyshim.so ptyshim.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...) {
    static int (*realIoctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!realIoctl) realIoctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = realIoctl(fd, request, arg);
    if (result < 0 && errno == ENOTTY
        && (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMGET || request == TIOCMSET)) {
        if (request == TIOCMGET && arg) *(int *)arg = 0;
        return (0);
    }
    return (result);
}
