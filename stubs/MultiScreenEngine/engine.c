/*
 * Stand-in for the touch-screen engine behind Module1's native functions (a renderer of another
 * program, not rebuilt). It keeps a 32-bit top-down frame of the size it is given, connects to
 * the simulated sensor stand-in on 127.0.0.1:12346 (sending its width and height), reports
 * control mode 1 once connected, and for every measurement the sensor reports (judge, then the
 * image as R, G, B rows at the frame size) draws a plain screen: the image, the judge as text
 * and the last touch or key it was given. It then calls update display and GetDispData with the
 * judge. All callbacks come from its own thread.
 */
#include <arpa/inet.h>
#include <netinet/in.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <unistd.h>

#define SENSOR_PORT 12346
#define JUDGE_OK 0
#define JUDGE_NC (-2)

typedef void (*update_display_fn)(void **frame);
typedef void (*disp_data_fn)(int total_judge);
typedef void (*control_mode_fn)(int mode);

static update_display_fn update_display;
static disp_data_fn disp_data;
static control_mode_fn control_mode;
static unsigned width, height;
static uint32_t *frame;
static uint8_t *image;
static int judge = JUDGE_NC;
static int touch_x = -1, touch_y = -1, touching, key = -1;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int wake[2];

/* 5x7 glyphs, one byte a row, bit 4 the left column. */
static const char glyph_chars[] = "0123456789ACDEGHKNORTUY,-";
static const uint8_t glyphs[][7] = {
    {0x0E, 0x11, 0x13, 0x15, 0x19, 0x11, 0x0E}, {0x04, 0x0C, 0x04, 0x04, 0x04, 0x04, 0x0E},
    {0x0E, 0x11, 0x01, 0x02, 0x04, 0x08, 0x1F}, {0x1F, 0x02, 0x04, 0x02, 0x01, 0x11, 0x0E},
    {0x02, 0x06, 0x0A, 0x12, 0x1F, 0x02, 0x02}, {0x1F, 0x10, 0x1E, 0x01, 0x01, 0x11, 0x0E},
    {0x06, 0x08, 0x10, 0x1E, 0x11, 0x11, 0x0E}, {0x1F, 0x01, 0x02, 0x04, 0x08, 0x08, 0x08},
    {0x0E, 0x11, 0x11, 0x0E, 0x11, 0x11, 0x0E}, {0x0E, 0x11, 0x11, 0x0F, 0x01, 0x02, 0x0C},
    {0x0E, 0x11, 0x11, 0x1F, 0x11, 0x11, 0x11}, {0x0E, 0x11, 0x10, 0x10, 0x10, 0x11, 0x0E},
    {0x1C, 0x12, 0x11, 0x11, 0x11, 0x12, 0x1C}, {0x1F, 0x10, 0x10, 0x1E, 0x10, 0x10, 0x1F},
    {0x0E, 0x11, 0x10, 0x17, 0x11, 0x11, 0x0F}, {0x11, 0x11, 0x11, 0x1F, 0x11, 0x11, 0x11},
    {0x11, 0x12, 0x14, 0x18, 0x14, 0x12, 0x11}, {0x11, 0x11, 0x19, 0x15, 0x13, 0x11, 0x11},
    {0x0E, 0x11, 0x11, 0x11, 0x11, 0x11, 0x0E}, {0x1E, 0x11, 0x11, 0x1E, 0x14, 0x12, 0x11},
    {0x1F, 0x04, 0x04, 0x04, 0x04, 0x04, 0x04}, {0x11, 0x11, 0x11, 0x11, 0x11, 0x11, 0x0E},
    {0x11, 0x11, 0x0A, 0x04, 0x04, 0x04, 0x04}, {0x00, 0x00, 0x00, 0x00, 0x0C, 0x04, 0x08},
    {0x00, 0x00, 0x00, 0x1F, 0x00, 0x00, 0x00},
};

static void fill(int x, int y, int w, int h, uint32_t color)
{
    for (int j = y; j < y + h; j++)
        for (int i = x; i < x + w; i++)
            if (i >= 0 && j >= 0 && i < (int)width && j < (int)height)
                frame[j * width + i] = color;
}

static void text(int x, int y, int scale, const char *s, uint32_t color)
{
    for (; *s; s++, x += 6 * scale) {
        const char *c = strchr(glyph_chars, *s);
        if (*s == ' ' || c == NULL)
            continue;
        for (int row = 0; row < 7; row++)
            for (int col = 0; col < 5; col++)
                if (glyphs[c - glyph_chars][row] & (0x10 >> col))
                    fill(x + col * scale, y + row * scale, scale, scale, color);
    }
}

/* The screen: the last image, a judge banner, the last touch (a cross) and key. */
static void draw(void)
{
    char line[32];
    for (unsigned i = 0; i < width * height; i++)
        frame[i] = (uint32_t)image[3 * i] << 16 | (uint32_t)image[3 * i + 1] << 8 | image[3 * i + 2];
    const char *label = judge == JUDGE_OK ? "OK" : judge == JUDGE_NC ? "READY" : "NG";
    uint32_t color = judge == JUDGE_OK ? 0x00A000 : judge == JUDGE_NC ? 0x606060 : 0xC00000;
    fill(0, 0, 6 * 6 * 5 + 12, 7 * 6 + 12, color);
    text(6, 6, 6, label, 0xFFFFFF);
    if (touch_x >= 0) {
        fill(touch_x - 8, touch_y, 17, 1, 0xFFFF00);
        fill(touch_x, touch_y - 8, 1, 17, 0xFFFF00);
        snprintf(line, sizeof line, "TOUCH %d,%d", touch_x, touch_y);
        text(6, (int)height - 22, 2, line, 0xFFFF00);
    }
    if (key >= 0) {
        snprintf(line, sizeof line, "KEY %d", key);
        text((int)width / 2, (int)height - 22, 2, line, 0xFFFF00);
    }
}

static void show(void)
{
    void *target = frame;
    draw();
    update_display(&target);
}

static int read_all(int fd, void *buffer, size_t length)
{
    for (size_t got = 0; got < length;) {
        ssize_t n = read(fd, (char *)buffer + got, length - got);
        if (n <= 0)
            return -1;
        got += (size_t)n;
    }
    return 0;
}

static void *run(void *unused)
{
    struct sockaddr_in sensor = {0};
    int fd;
    (void)unused;
    sensor.sin_family = AF_INET;
    sensor.sin_port = htons(SENSOR_PORT);
    sensor.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    for (;;) {
        fd = socket(AF_INET, SOCK_STREAM, 0);
        if (connect(fd, (struct sockaddr *)&sensor, sizeof sensor) == 0)
            break;
        close(fd);
        usleep(200000);
    }
    uint32_t hello[2] = {width, height};
    if (write(fd, hello, sizeof hello) != sizeof hello)
        return NULL;
    pthread_mutex_lock(&lock);
    show();
    pthread_mutex_unlock(&lock);
    control_mode(1);

    uint8_t *next = malloc((size_t)width * height * 3);
    for (;;) {
        struct pollfd fds[2] = {{fd, POLLIN, 0}, {wake[0], POLLIN, 0}};
        poll(fds, 2, -1);
        if (fds[0].revents) {
            int32_t next_judge;
            if (read_all(fd, &next_judge, 4) != 0 || read_all(fd, next, (size_t)width * height * 3) != 0)
                break;
            pthread_mutex_lock(&lock);
            judge = next_judge;
            memcpy(image, next, (size_t)width * height * 3);
            show();
            pthread_mutex_unlock(&lock);
            disp_data(next_judge);
        }
        if (fds[1].revents) {
            char drained[64];
            if (read(wake[0], drained, sizeof drained) < 0)
                break;
            pthread_mutex_lock(&lock);
            show();
            pthread_mutex_unlock(&lock);
        }
    }
    close(fd);
    free(next);
    control_mode(0);
    return NULL;
}

void RegisterEngineCallbacks(update_display_fn update, disp_data_fn data, control_mode_fn mode)
{
    update_display = update;
    disp_data = data;
    control_mode = mode;
}

int SetLcdResolution(unsigned w, unsigned h)
{
    width = w;
    height = h;
    return 0;
}

int InitialLayerControll(unsigned w, unsigned h)
{
    frame = calloc((size_t)w * h, 4);
    image = calloc((size_t)w * h, 3);
    return frame != NULL && image != NULL ? 0 : -1;
}

int StartUp(void)
{
    pthread_t thread;
    if (pipe(wake) != 0 || pthread_create(&thread, NULL, run, NULL) != 0)
        return -1;
    return pthread_detach(thread);
}

/* Touch (0x6901 press, then 0x6904 move and 0x6902 release: x in the low 16 bits, y in the high)
 * and key (0x6903) messages; the screen is redrawn from the engine's thread. */
int SendHmiMessage(unsigned target, int param1, unsigned message, int param2, void *data, unsigned value)
{
    (void)target; (void)param1; (void)param2; (void)data;
    pthread_mutex_lock(&lock);
    if (message == 0x6901 || (touching && (message == 0x6902 || message == 0x6904))) {
        touching = message != 0x6902;
        touch_x = (int)(value & 0xFFFF);
        touch_y = (int)(value >> 16);
    } else if (message == 0x6903) {
        key = (int)value;
    }
    pthread_mutex_unlock(&lock);
    return write(wake[1], "", 1) == 1 ? 0 : -1;
}
