/*
 * Stand-in for the M1 (Mifare 1K) card reader DLLs of the rf_* family: mwrf32.dll (the default
 * reader, RW_X86_MW_RF35LT_M1) and mwrf32_U010.dll (RF_EYE_U010_WH). A plain device: no business
 * logic, only the card's memory and the reader's key checks.
 *
 * The card is a file of 64 blocks x 16 bytes (16 sectors of 4 blocks; block 3 of each sector is
 * its trailer: key A[6], access bytes[4], key B[6]). Its path is the environment variable
 * CARDREADER_FILE, or card.bin beside this library when that is unset.
 *   file absent            -> no card on the reader (rf_card fails)
 *   file shorter than 1 KiB -> a factory-blank card (data zero, keys FF..FF); it is filled out on
 *                             the first write, so `: > card.bin` puts a blank card on the reader.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define BLOCKS 64
#define CARD_SIZE (BLOCKS * 16)

static unsigned char loaded_key[2][16][6]; /* [0 = key A, 1 = key B][sector] */
static int auth_sector = -1;               /* sector authenticated since the card was selected */
static int selected = 0;

static const char *card_path(void)
{
    static char path[4096];
    const char *env = getenv("CARDREADER_FILE");
    if (env && *env) return env;
    Dl_info info;
    if (dladdr((void *)card_path, &info) && info.dli_fname) {
        snprintf(path, sizeof path, "%s", info.dli_fname);
        char *slash = strrchr(path, '/');
        if (slash) { strcpy(slash + 1, "card.bin"); return path; }
    }
    return "card.bin";
}

static void blank_card(unsigned char *card)
{
    static const unsigned char serial[4] = { 0x4d, 0x31, 0x00, 0x01 };
    memset(card, 0, CARD_SIZE);
    memcpy(card, serial, 4);
    card[4] = serial[0] ^ serial[1] ^ serial[2] ^ serial[3];
    for (int s = 0; s < 16; s++) {
        unsigned char *t = card + (s * 4 + 3) * 16;
        memset(t, 0xff, 6);
        t[6] = 0xff; t[7] = 0x07; t[8] = 0x80; t[9] = 0x69;
        memset(t + 10, 0xff, 6);
    }
}

/* 0 when the card is on the reader and read into card; -1 when absent. */
static int load_card(unsigned char *card)
{
    FILE *f = fopen(card_path(), "rb");
    if (!f) return -1;
    size_t n = fread(card, 1, CARD_SIZE, f);
    fclose(f);
    if (n < CARD_SIZE) blank_card(card);
    return 0;
}

static int save_card(const unsigned char *card)
{
    FILE *f = fopen(card_path(), "wb");
    if (!f) return -1;
    size_t n = fwrite(card, 1, CARD_SIZE, f);
    fclose(f);
    return n == CARD_SIZE ? 0 : -1;
}

int rf_init(short port, int baud)
{
    (void)baud;
    if (port < 0 || port > 3) return -1;
    selected = 0;
    auth_sector = -1;
    return port;
}

short rf_exit(int icdev) { (void)icdev; selected = 0; auth_sector = -1; return 0; }
short rf_beep(int icdev, int msec) { (void)icdev; (void)msec; return 0; }
short rf_reset(int icdev, int msec) { (void)icdev; (void)msec; selected = 0; auth_sector = -1; return 0; }
short rf_halt(int icdev) { (void)icdev; selected = 0; auth_sector = -1; return 0; }

/* Keys are loaded into the reader per sector; mode 0-3 key A, 4-7 key B. */
short rf_load_key(int icdev, int mode, int secnr, const unsigned char *key)
{
    (void)icdev;
    if (secnr < 0 || secnr > 15 || !key) return 1;
    memcpy(loaded_key[mode >= 4 ? 1 : 0][secnr], key, 6);
    return 0;
}

/* Finds the card in the field and selects it; snr gets its 4-byte serial number. */
short rf_card(int icdev, int mode, unsigned char *snr)
{
    unsigned char card[CARD_SIZE];
    (void)icdev; (void)mode;
    if (load_card(card) != 0) { selected = 0; return 1; }
    if (snr) memcpy(snr, card, 4);
    selected = 1;
    auth_sector = -1;
    return 0;
}

/* Checks the loaded key against the card's sector trailer. */
short rf_authentication(int icdev, int mode, int secnr)
{
    unsigned char card[CARD_SIZE];
    (void)icdev;
    if (!selected || secnr < 0 || secnr > 15) return 1;
    if (load_card(card) != 0) { selected = 0; return 1; }
    int b = mode >= 4 ? 1 : 0;
    const unsigned char *t = card + (secnr * 4 + 3) * 16 + (b ? 10 : 0);
    if (memcmp(t, loaded_key[b][secnr], 6) != 0) { auth_sector = -1; return 4; }
    auth_sector = secnr;
    return 0;
}

short rf_read(int icdev, int blocknr, unsigned char *data)
{
    unsigned char card[CARD_SIZE];
    (void)icdev;
    if (blocknr < 0 || blocknr >= BLOCKS || blocknr / 4 != auth_sector) return 1;
    if (load_card(card) != 0) { selected = 0; auth_sector = -1; return 1; }
    memcpy(data, card + blocknr * 16, 16);
    return 0;
}

short rf_write(int icdev, int blocknr, const unsigned char *data)
{
    unsigned char card[CARD_SIZE];
    (void)icdev;
    if (blocknr <= 0 || blocknr >= BLOCKS || blocknr / 4 != auth_sector) return 1;
    if (load_card(card) != 0) { selected = 0; auth_sector = -1; return 1; }
    memcpy(card + blocknr * 16, data, 16);
    return save_card(card) == 0 ? 0 : 1;
}

/* Rewrites the authenticated sector's trailer: key A, access conditions B0-B3/Bk, key B.
 * The access bytes are stored as given (B0..B3 in byte 6, Bk in byte 9); they are not enforced. */
short rf_changeb3(int icdev, int sector, const unsigned char *keya, int B0, int B1, int B2, int B3, int Bk, const unsigned char *keyb)
{
    unsigned char card[CARD_SIZE];
    (void)icdev;
    if (sector < 0 || sector > 15 || sector != auth_sector || !keya || !keyb) return 1;
    if (load_card(card) != 0) { selected = 0; auth_sector = -1; return 1; }
    unsigned char *t = card + (sector * 4 + 3) * 16;
    memcpy(t, keya, 6);
    t[6] = (unsigned char)((B0 & 7) | ((B1 & 7) << 3));
    t[7] = (unsigned char)(B2 & 7);
    t[8] = (unsigned char)(B3 & 7);
    t[9] = (unsigned char)Bk;
    memcpy(t + 10, keyb, 6);
    return save_card(card) == 0 ? 0 : 1;
}
