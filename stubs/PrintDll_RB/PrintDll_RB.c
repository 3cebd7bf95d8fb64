/* Stand-in for PrintDll_RB.dll, the label printer's driver DLL that Utils12.Statics calls
   (EditLabel, PrintLabel). It cannot be had here, so this library appends each label it is given
   to a text file instead of printing it: the file named by the environment variable
   PRINTDLL_RB_ARQUIVO, or "etiquetas_impressas.txt" in the current folder. One line per label:
   PrintLabel;<ean>;<descricao>;<valor>;<copias>;<tipo dispositivo>;<impressora>
   EditLabel;<ean>;<descricao>;<valor>
   Strings arrive as UTF-16 (CharSet.Unicode). The value is declared [MarshalAs(Currency)], but
   Mono hands it over as the 16-byte System.Decimal itself (flags, hi, lo, mid), so that is what
   is read here. */
#include <stdio.h>
#include <stdint.h>
#include <stdlib.h>

static void escreve_utf8(FILE *f, const uint16_t *s)
{
    if (s == NULL) return;
    for (; *s; s++) {
        uint32_t c = *s;
        if (c >= 0xD800 && c <= 0xDBFF && s[1] >= 0xDC00 && s[1] <= 0xDFFF) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[1] - 0xDC00);
            s++;
        }
        if (c < 0x80) fputc((int)c, f);
        else if (c < 0x800) { fputc(0xC0 | (c >> 6), f); fputc(0x80 | (c & 0x3F), f); }
        else if (c < 0x10000) { fputc(0xE0 | (c >> 12), f); fputc(0x80 | ((c >> 6) & 0x3F), f); fputc(0x80 | (c & 0x3F), f); }
        else { fputc(0xF0 | (c >> 18), f); fputc(0x80 | ((c >> 12) & 0x3F), f); fputc(0x80 | ((c >> 6) & 0x3F), f); fputc(0x80 | (c & 0x3F), f); }
    }
}

static FILE *abre_arquivo(void)
{
    const char *nome = getenv("PRINTDLL_RB_ARQUIVO");
    return fopen(nome != NULL && *nome ? nome : "etiquetas_impressas.txt", "a");
}

typedef struct { uint32_t flags, hi, lo, mid; } decimal_net;

static void escreve_valor(FILE *f, decimal_net valor)
{
    unsigned __int128 n = ((unsigned __int128)valor.hi << 64) | ((unsigned __int128)valor.mid << 32) | valor.lo;
    unsigned int escala = (valor.flags >> 16) & 0xFF, i;
    unsigned __int128 div = 1;
    char txt[48];
    int p = 0;
    unsigned long long cent;
    /* two decimal places, rounded half away from zero */
    for (i = 0; i < escala; i++) div *= 10;
    n = (n * 100 + div / 2) / div;
    cent = (unsigned long long)(n % 100);
    n /= 100;
    do { txt[p++] = (char)('0' + (int)(n % 10)); n /= 10; } while (n > 0);
    if (valor.flags & 0x80000000u) fputc('-', f);
    while (p > 0) fputc(txt[--p], f);
    fprintf(f, ".%02llu", cent);
}

void EditLabel(const uint16_t *ean, const uint16_t *descricao, decimal_net valor)
{
    FILE *f = abre_arquivo();
    if (f == NULL) return;
    fputs("EditLabel;", f);
    escreve_utf8(f, ean);
    fputc(';', f);
    escreve_utf8(f, descricao);
    fputc(';', f);
    escreve_valor(f, valor);
    fputc('\n', f);
    fclose(f);
}

void PrintLabel(const uint16_t *ean, const uint16_t *descricao, const uint16_t *tipodispositivo,
                const uint16_t *nome_impressora, decimal_net valor, int32_t exibedialogo, int32_t num_copias)
{
    FILE *f = abre_arquivo();
    (void)exibedialogo;
    if (f == NULL) return;
    fputs("PrintLabel;", f);
    escreve_utf8(f, ean);
    fputc(';', f);
    escreve_utf8(f, descricao);
    fputc(';', f);
    escreve_valor(f, valor);
    fprintf(f, ";%d;", num_copias);
    escreve_utf8(f, tipodispositivo);
    fputc(';', f);
    escreve_utf8(f, nome_impressora);
    fputc('\n', f);
    fclose(f);
}
