/*
 * Stand-in for the vendor's version-3 patient-file reader (landenex_file_dll_proj.dll), which no registry
 * serves. It holds only the functions Import's AWPv3PatientFileReader calls (Helper/AWPv3Dll.cs) and reads
 * the patient, its studies and their readings from a plain UTF-8 text file of its own layout:
 *
 *   one record a line: KEYWORD, one space, then fields separated by '|' (a field holds no '|' or line break);
 *   empty lines and lines starting with '#' are skipped.
 *
 *   PATIENT        whole name|patient id               name as "Last, First Middle" or "First Middle Last"
 *   DEMOGRAPHICS   address|phone|race|gender|birth date|height|weight     birth date e.g. 1961-04-15
 *   EXTRA          bed|insurance id|assurance id|physician
 *   THRESHOLDS     awake sys|awake dia|asleep sys|asleep dia
 *   THRESHOLDSLOW  awake sys|awake dia|asleep sys|asleep dia
 *   STUDY          begin YYYY-MM-DD hh:mm|end YYYY-MM-DD hh:mm|spooned (0/1)   opens a study; the lines
 *                  below up to the next STUDY belong to it
 *   REASON         reason index|reason text
 *   MEDICATIONS    text
 *   COMMENTS       text (the doctor's comments)
 *   INTERPRETATION text (the clinical interpretation)
 *   PHYSICIANS     referring|interpreting
 *   MONITOR        monitor (AMU) type|software version|sleep start hh:mm|sleep end hh:mm|max pressure|
 *                  display enabled (0/1)|start key enabled (0/1)
 *   BP             YYYY-MM-DD hh:mm|sys|dia|heart rate|mean|qc|tag (empty or one character)|awake (0/1)|comment
 *
 * The import dialog offers the v3 program's file names (.acn, .axp, .atbp, .blp, .bax); any of them in this
 * layout is read, a file in another layout is refused (LANDENEXFileOpen fails).
 *
 * Every function returns 0xFFFF when it fails (file not open, study or reading out of range); the counts
 * are returned as the value: LANDENEXFileGetStudyCount the studies (curr_study: the last one; file_name: the path opened),
 * LANDENEXFileGetBPCount the readings with (tagged 1) or without (tagged 0) a tag among the awake (awake 1)
 * and the asleep (asleep 1) ones. Studies and readings are numbered from 1 in file order. Texts go out as
 * UTF-16, cut to the size of the caller's buffers; a reading's Reason is 0 and CS the low byte of the sum
 * of its other bytes. Built by Import's project where a C compiler is (liblandenex_file_dll_proj.so, which
 * Mono finds beside the assemblies).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define FAIL 0xFFFF
#define SLOTS 4

typedef struct { char *f[10]; int n; } Fields;
typedef struct { int y, mo, d, h, mi; } Stamp;
typedef struct { Stamp at; int sys, dia, hr, mean, qc, tag, awake; char *comment; } Reading;
typedef struct {
    Stamp begin, end; int spooned, reason_index, amu, max_pressure, display, start_key, sleep[4];
    char *reason, *medications, *comments, *interp, *refer, *interp_by, *sw_ver;
    Reading *bp; int bp_count;
} Study;
typedef struct {
    int open; char *path, *name, *id, *demo[7], *extra[4]; int thr[4], thr_low[4];
    Study *studies; int study_count;
} PatientFile;

#pragma pack(push, 1)
typedef struct {
    uint8_t Reason; uint16_t Sys, Dia, Hrt, Mean;
    uint8_t Hour, Minute, Month, Day, Year, TstLo, TstHi, QC, Tag, CS;
} BPData;
typedef struct { uint8_t bcd_hour, bcd_min, interval, flags, entry_ok; } Schedule;
typedef struct {
    char patient_id[12], patient_name[32], sw_ver[7];
    uint16_t study_start_hour, study_start_min, study_start_month, study_start_day, study_start_year;
    uint8_t sleep_start_hour, sleep_start_min, sleep_end_hour, sleep_end_min;
    int16_t maxPressure; uint8_t display_enabled, start_key_enabled; Schedule table[8];
} O2Config;
#pragma pack(pop)
typedef struct {
    uint16_t begin_month, begin_day, begin_year, begin_hour, begin_min;
    uint16_t end_month, end_day, end_year, end_hour, end_min, dur_hour, dur_min;
} StudyTimes;

static PatientFile files[SLOTS];

static char *dup(const char *s) { char *d = malloc(strlen(s) + 1); strcpy(d, s); return d; }

static Fields split(char *s)
{
    Fields r; r.n = 0;
    while (r.n < 10) { r.f[r.n++] = s; s = strchr(s, '|'); if (!s) break; *s++ = 0; }
    return r;
}

static int num(const char *s, int *out) { char *e; long v = strtol(s, &e, 10); *out = (int)v; return *s && !*e; }
static int hm(const char *s, int *h, int *m) { return sscanf(s, "%d:%d", h, m) == 2; }
static int stamp(const char *s, Stamp *t) { return sscanf(s, "%d-%d-%d %d:%d", &t->y, &t->mo, &t->d, &t->h, &t->mi) == 5; }

static long minutes(Stamp t) /* minutes since 1970-01-01 (civil calendar) */
{
    int y = t.y - (t.mo <= 2); int era = (y >= 0 ? y : y - 399) / 400; int yoe = y - era * 400;
    int doy = (153 * (t.mo + (t.mo > 2 ? -3 : 9)) + 2) / 5 + t.d - 1; int doe = yoe * 365 + yoe / 4 - yoe / 100 + doy;
    return ((long)era * 146097 + doe - 719468) * 1440 + t.h * 60 + t.mi;
}

static void clear(PatientFile *p)
{
    int i, j;
    for (i = 0; i < p->study_count; i++) {
        Study *s = &p->studies[i];
        free(s->reason); free(s->medications); free(s->comments); free(s->interp); free(s->refer); free(s->interp_by); free(s->sw_ver);
        for (j = 0; j < s->bp_count; j++) free(s->bp[j].comment);
        free(s->bp);
    }
    free(p->studies); free(p->path); free(p->name); free(p->id);
    for (i = 0; i < 7; i++) free(p->demo[i]);
    for (i = 0; i < 4; i++) free(p->extra[i]);
    memset(p, 0, sizeof *p);
}

static int parse_line(PatientFile *p, char *line)
{
    char *rest = strchr(line, ' '); Fields f; Study *s; int i, ok = 1;
    if (!rest) return 0;
    *rest++ = 0; f = split(rest);
    s = p->study_count ? &p->studies[p->study_count - 1] : NULL;
    if (!strcmp(line, "PATIENT") && f.n == 2) { free(p->name); free(p->id); p->name = dup(f.f[0]); p->id = dup(f.f[1]); }
    else if (!strcmp(line, "DEMOGRAPHICS") && f.n == 7) for (i = 0; i < 7; i++) { free(p->demo[i]); p->demo[i] = dup(f.f[i]); }
    else if (!strcmp(line, "EXTRA") && f.n == 4) for (i = 0; i < 4; i++) { free(p->extra[i]); p->extra[i] = dup(f.f[i]); }
    else if (!strcmp(line, "THRESHOLDS") && f.n == 4) for (i = 0; i < 4; i++) ok &= num(f.f[i], &p->thr[i]);
    else if (!strcmp(line, "THRESHOLDSLOW") && f.n == 4) for (i = 0; i < 4; i++) ok &= num(f.f[i], &p->thr_low[i]);
    else if (!strcmp(line, "STUDY") && f.n == 3) {
        p->studies = realloc(p->studies, (p->study_count + 1) * sizeof(Study));
        s = &p->studies[p->study_count++]; memset(s, 0, sizeof *s);
        ok = stamp(f.f[0], &s->begin) && stamp(f.f[1], &s->end) && num(f.f[2], &s->spooned);
    }
    else if (!s) return 0;
    else if (!strcmp(line, "REASON") && f.n == 2) { ok = num(f.f[0], &s->reason_index); free(s->reason); s->reason = dup(f.f[1]); }
    else if (!strcmp(line, "MEDICATIONS")) { free(s->medications); s->medications = dup(rest); }
    else if (!strcmp(line, "COMMENTS")) { free(s->comments); s->comments = dup(rest); }
    else if (!strcmp(line, "INTERPRETATION")) { free(s->interp); s->interp = dup(rest); }
    else if (!strcmp(line, "PHYSICIANS") && f.n == 2) { free(s->refer); free(s->interp_by); s->refer = dup(f.f[0]); s->interp_by = dup(f.f[1]); }
    else if (!strcmp(line, "MONITOR") && f.n == 7) {
        free(s->sw_ver); s->sw_ver = dup(f.f[1]);
        ok = num(f.f[0], &s->amu) && hm(f.f[2], &s->sleep[0], &s->sleep[1]) && hm(f.f[3], &s->sleep[2], &s->sleep[3])
            && num(f.f[4], &s->max_pressure) && num(f.f[5], &s->display) && num(f.f[6], &s->start_key);
    }
    else if (!strcmp(line, "BP") && f.n == 9) {
        Reading *r;
        s->bp = realloc(s->bp, (s->bp_count + 1) * sizeof(Reading));
        r = &s->bp[s->bp_count++]; memset(r, 0, sizeof *r);
        r->tag = (unsigned char)f.f[6][0]; r->comment = dup(f.f[8]);
        ok = stamp(f.f[0], &r->at) && num(f.f[1], &r->sys) && num(f.f[2], &r->dia) && num(f.f[3], &r->hr)
            && num(f.f[4], &r->mean) && num(f.f[5], &r->qc) && strlen(f.f[6]) <= 1 && num(f.f[7], &r->awake);
    }
    else return 0;
    return ok;
}

/* UTF-16 (the caller's chars) to UTF-8 */
static void to_utf8(const uint16_t *w, char *out, size_t size)
{
    size_t n = 0;
    for (; *w && n + 5 < size; w++) {
        uint32_t c = *w;
        if (c >= 0xD800 && c < 0xDC00 && w[1] >= 0xDC00 && w[1] < 0xE000) { c = 0x10000 + ((c - 0xD800) << 10) + (w[1] - 0xDC00); w++; }
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = (char)(0xC0 | c >> 6); out[n++] = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { out[n++] = (char)(0xE0 | c >> 12); out[n++] = (char)(0x80 | (c >> 6 & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F)); }
        else { out[n++] = (char)(0xF0 | c >> 18); out[n++] = (char)(0x80 | (c >> 12 & 0x3F)); out[n++] = (char)(0x80 | (c >> 6 & 0x3F)); out[n++] = (char)(0x80 | (c & 0x3F)); }
    }
    out[n] = 0;
}

/* UTF-8 to UTF-16 into a buffer of size chars, terminated */
static void put(uint16_t *out, const char *s, size_t size)
{
    const unsigned char *u = (const unsigned char *)(s ? s : "");
    size_t n = 0;
    while (*u && n + 2 < size) {
        uint32_t c = *u++; int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more) c &= 0x3F >> more;
        while (more-- && (*u & 0xC0) == 0x80) c = c << 6 | (*u++ & 0x3F);
        if (c >= 0x10000) { out[n++] = (uint16_t)(0xD800 + ((c - 0x10000) >> 10)); c = 0xDC00 + ((c - 0x10000) & 0x3FF); }
        out[n++] = (uint16_t)c;
    }
    out[n] = 0;
}

static PatientFile *slot(uint16_t which) { return which < SLOTS && files[which].open ? &files[which] : NULL; }
static Study *study(uint16_t which, uint16_t st) { PatientFile *p = slot(which); return p && st >= 1 && st <= p->study_count ? &p->studies[st - 1] : NULL; }
static Reading *reading(uint16_t which, uint16_t st, uint16_t rec) { Study *s = study(which, st); return s && rec >= 1 && rec <= s->bp_count ? &s->bp[rec - 1] : NULL; }

uint16_t LANDENEXFileOpen(uint16_t which, uint16_t *file_name)
{
    char path[4096], line[8192]; FILE *in; int ok = 1;
    if (which >= SLOTS) return FAIL;
    clear(&files[which]);
    to_utf8(file_name, path, sizeof path);
    if (!(in = fopen(path, "r"))) return FAIL;
    while (ok && fgets(line, sizeof line, in)) {
        char *l = line + (strncmp(line, "\xEF\xBB\xBF", 3) ? 0 : 3);
        l[strcspn(l, "\r\n")] = 0;
        if (*l && *l != '#') ok = parse_line(&files[which], l);
    }
    fclose(in);
    if (!ok || !files[which].name) { clear(&files[which]); return FAIL; }
    files[which].open = 1;
    files[which].path = dup(path);
    return (uint16_t)(which + 1);
}

uint16_t LANDENEXFileGetStudyCount(uint16_t which, uint16_t *curr_study, uint16_t *file_name)
{
    PatientFile *p = slot(which);
    if (!p) return FAIL;
    *curr_study = (uint16_t)p->study_count; put(file_name, p->path, 255);
    return (uint16_t)p->study_count;
}

uint16_t LANDENEXFileGetPatientName(uint16_t which, uint16_t *name, uint16_t *id)
{
    PatientFile *p = slot(which);
    if (!p) return FAIL;
    put(name, p->name, 128); put(id, p->id, 32);
    return 0;
}

uint16_t LANDENEXFileGetPatientDemographics(uint16_t which, uint16_t *addr, uint16_t *phone, uint16_t *race,
    uint16_t *gender, uint16_t *bday, uint16_t *height, uint16_t *weight)
{
    PatientFile *p = slot(which);
    if (!p) return FAIL;
    put(addr, p->demo[0], 255); put(phone, p->demo[1], 32); put(race, p->demo[2], 32); put(gender, p->demo[3], 32);
    put(bday, p->demo[4], 32); put(height, p->demo[5], 32); put(weight, p->demo[6], 32);
    return 0;
}

uint16_t LANDENEXFileGetPatientExtraInfo(uint16_t which, uint16_t *bed, uint16_t *insurance_id, uint16_t *assurance_id, uint16_t *physician)
{
    PatientFile *p = slot(which);
    if (!p) return FAIL;
    put(bed, p->extra[0], 128); put(insurance_id, p->extra[1], 128); put(assurance_id, p->extra[2], 128); put(physician, p->extra[3], 128);
    return 0;
}

static uint16_t four(const int *v, uint16_t *a, uint16_t *b, uint16_t *c, uint16_t *d)
{
    *a = (uint16_t)v[0]; *b = (uint16_t)v[1]; *c = (uint16_t)v[2]; *d = (uint16_t)v[3];
    return 0;
}

uint16_t LANDENEXFileGetThresholds(uint16_t which, uint16_t *awake_sys, uint16_t *awake_dia, uint16_t *asleep_sys, uint16_t *asleep_dia)
{
    PatientFile *p = slot(which);
    return p ? four(p->thr, awake_sys, awake_dia, asleep_sys, asleep_dia) : FAIL;
}

uint16_t LANDENEXFileGetThresholdsLow(uint16_t which, uint16_t *awake_sys, uint16_t *awake_dia, uint16_t *asleep_sys, uint16_t *asleep_dia)
{
    PatientFile *p = slot(which);
    return p ? four(p->thr_low, awake_sys, awake_dia, asleep_sys, asleep_dia) : FAIL;
}

uint16_t LANDENEXFileGetStudyReason(uint16_t which, uint16_t st, uint16_t *reason_index, uint16_t *reason)
{
    Study *s = study(which, st);
    if (!s) return FAIL;
    *reason_index = (uint16_t)s->reason_index; put(reason, s->reason, 128);
    return 0;
}

uint16_t LANDENEXFileGetMedications(uint16_t which, uint16_t st, uint16_t *medications)
{
    Study *s = study(which, st);
    if (!s) return FAIL;
    put(medications, s->medications, 2048);
    return 0;
}

uint16_t LANDENEXFileGetDrComments(uint16_t which, uint16_t st, uint16_t *comments)
{
    Study *s = study(which, st);
    if (!s) return FAIL;
    put(comments, s->comments, 2048);
    return 0;
}

uint16_t LANDENEXFileGetClinicalInterp(uint16_t which, uint16_t st, uint16_t *interp)
{
    Study *s = study(which, st);
    if (!s) return FAIL;
    put(interp, s->interp, 2048);
    return 0;
}

uint16_t LANDENEXFileGetPhysicianNames(uint16_t which, uint16_t st, uint16_t *refer, uint16_t *interp)
{
    Study *s = study(which, st);
    if (!s) return FAIL;
    put(refer, s->refer, 64); put(interp, s->interp_by, 64);
    return 0;
}

uint16_t LANDENEXFileGetStudyTimes(uint16_t which, uint16_t st, StudyTimes *t)
{
    Study *s = study(which, st); long dur;
    if (!s) return FAIL;
    dur = minutes(s->end) - minutes(s->begin);
    t->begin_month = s->begin.mo; t->begin_day = s->begin.d; t->begin_year = s->begin.y; t->begin_hour = s->begin.h; t->begin_min = s->begin.mi;
    t->end_month = s->end.mo; t->end_day = s->end.d; t->end_year = s->end.y; t->end_hour = s->end.h; t->end_min = s->end.mi;
    t->dur_hour = (uint16_t)(dur / 60); t->dur_min = (uint16_t)(dur % 60);
    return 0;
}

uint16_t LANDENEXFileGetAMUType(uint16_t which, uint16_t st, uint16_t *amu_type)
{
    Study *s = study(which, st);
    if (!s) return FAIL;
    *amu_type = (uint16_t)s->amu;
    return 0;
}

uint16_t LANDENEXFileGetFileO2Config(uint16_t which, uint16_t st, O2Config *c)
{
    PatientFile *p = slot(which); Study *s = study(which, st);
    if (!s) return FAIL;
    memset(c, 0, sizeof *c);
    strncpy(c->patient_id, p->id, sizeof c->patient_id - 1); strncpy(c->patient_name, p->name, sizeof c->patient_name - 1);
    strncpy(c->sw_ver, s->sw_ver ? s->sw_ver : "", sizeof c->sw_ver - 1);
    c->study_start_hour = s->begin.h; c->study_start_min = s->begin.mi; c->study_start_month = s->begin.mo;
    c->study_start_day = s->begin.d; c->study_start_year = s->begin.y;
    c->sleep_start_hour = s->sleep[0]; c->sleep_start_min = s->sleep[1]; c->sleep_end_hour = s->sleep[2]; c->sleep_end_min = s->sleep[3];
    c->maxPressure = (int16_t)s->max_pressure; c->display_enabled = s->display; c->start_key_enabled = s->start_key;
    return 0;
}

uint16_t LANDENEXFileGetBPCount(uint16_t which, uint16_t st, uint16_t tagged, uint16_t awake, uint16_t asleep)
{
    Study *s = study(which, st); int i, n = 0;
    if (!s) return FAIL;
    for (i = 0; i < s->bp_count; i++)
        n += (s->bp[i].tag != 0) == (tagged != 0) && (s->bp[i].awake ? awake : asleep);
    return (uint16_t)n;
}

uint16_t LANDENEXFileGetBP(uint16_t which, uint16_t st, uint16_t rec, BPData *bp, uint16_t *comments)
{
    Reading *r = reading(which, st, rec); const uint8_t *b = (const uint8_t *)bp; unsigned sum = 0; size_t i;
    if (!r) return FAIL;
    memset(bp, 0, sizeof *bp);
    bp->Sys = r->sys; bp->Dia = r->dia; bp->Hrt = r->hr; bp->Mean = r->mean;
    bp->Hour = r->at.h; bp->Minute = r->at.mi; bp->Month = r->at.mo; bp->Day = r->at.d; bp->Year = (uint8_t)(r->at.y - 2000);
    bp->TstLo = rec & 0xFF; bp->TstHi = rec >> 8; bp->QC = r->qc; bp->Tag = r->tag;
    for (i = 0; i < sizeof *bp - 1; i++) sum += b[i];
    bp->CS = (uint8_t)sum;
    put(comments, r->comment, 32);
    return 0;
}

uint16_t LANDENEXFileBPIsAwake(uint16_t which, uint16_t st, uint16_t rec, uint16_t *awake)
{
    Reading *r = reading(which, st, rec);
    if (!r) return FAIL;
    *awake = (uint16_t)r->awake;
    return 0;
}

uint16_t LANDENEXFileBPIsStudySpooned(uint16_t which, uint16_t st, uint16_t *spooned_state)
{
    Study *s = study(which, st);
    if (!s) return FAIL;
    *spooned_state = (uint16_t)s->spooned;
    return 0;
}
