/*
 * Stand-in for the native platform-frame host JG_PlatFrameApi.dll (Windows UI-module host) that
 * CSJGPFApi calls through [DllImport("JG_PlatFrameApi.dll")], cdecl.
 * It has the five exports, decodes what each call receives (server and account structs, client
 * info, module codes, window sizes, hide/restore flag) and appends one line per call to the log
 * file named by the environment variable JGPF_LOG (if unset: JG_PlatFrameApi.log beside this
 * library). Every call returns 0; SetCfg returns -1 for a cfg type it does not know.
 * Built by tests/BackEnd.Tests.csproj: gcc -shared -fPIC -o JG_PlatFrameApi.dll.so
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* cfg type codes: JGCFG_TYPE in CSJGPFApi.cs, 0..10 in order */
enum
{
    JGCFGTYPE_MDSERVER, JGCFGTYPE_TDSERVER, JGCFGTYPE_MDPROXY, JGCFGTYPE_TDPROXY, JGCFGTYPE_FUNDACCOUNT,
    JGCFGTYPE_CLIENTINFO, JGCFGTYPE_UPDATE_WNDSIZE, JGCFGTYPE_CLOSEMODULEWND, JGCFGTYPE_TABCHANGED,
    JGCFGTYPE_MAIN_HIDE_RESTORE, JGCFGTYPE_LOGOUT
};

/* STJGTradeServerInfo and STJGMarketServerInfo share this layout: 288 bytes */
typedef struct
{
    char szServerIP[128];
    int nServerPort;
    char szName[128];
    char szPassWord[20];
    int SvrMode;        /* JGSVRADDR_TYPE: 0 IP, 1 domain name */
    int nServerType;    /* JGDCTRADESVR_TYPE or JGDCMARKETSVR_TYPE */
} STJGServerInfo;

/* STTradeAccountInfo, natural C layout: 72 bytes */
typedef struct
{
    int nTradeType;
    char szUser[39];
    char szPwd[20];
    char szBranchNo[8];
} STTradeAccountInfo;

_Static_assert(sizeof(STJGServerInfo) == 288, "server info must be 288 bytes");
_Static_assert(sizeof(STTradeAccountInfo) == 72, "account info must be 72 bytes");

static char g_line[16384];
static size_t g_len;

static void add(const char *fmt, ...)
{
    va_list ap;
    int n;
    if (g_len >= sizeof(g_line))
        return;
    va_start(ap, fmt);
    n = vsnprintf(g_line + g_len, sizeof(g_line) - g_len, fmt, ap);
    va_end(ap);
    if (n > 0)
        g_len += (size_t)n;
    if (g_len > sizeof(g_line) - 1)
        g_len = sizeof(g_line) - 1;
}

/* writes the line built with add() to the log file */
static void flush_line(void)
{
    const char *path = getenv("JGPF_LOG");
    char buf[4096];
    FILE *f;
    if (path == NULL || *path == '\0')
    {
        Dl_info info;
        char *slash;
        if (dladdr((void *)flush_line, &info) == 0 || info.dli_fname == NULL)
            return;
        snprintf(buf, sizeof(buf), "%s", info.dli_fname);
        slash = strrchr(buf, '/');
        snprintf(slash ? slash + 1 : buf, sizeof(buf) - (slash ? (size_t)(slash + 1 - buf) : 0), "JG_PlatFrameApi.log");
        path = buf;
    }
    f = fopen(path, "a");
    if (f != NULL)
    {
        fprintf(f, "%s\n", g_line);
        fclose(f);
    }
    g_len = 0;
    g_line[0] = '\0';
}

static void add_servers(const STJGServerInfo *servers, int count)
{
    int i;
    for (i = 0; servers != NULL && i < count; i++)
    {
        const STJGServerInfo *s = &servers[i];
        add(" | ip=%.*s port=%d name=%.*s pwd=%.*s addr=%d svr=%d",
            (int)sizeof(s->szServerIP), s->szServerIP, s->nServerPort, (int)sizeof(s->szName), s->szName,
            (int)sizeof(s->szPassWord), s->szPassWord, s->SvrMode, s->nServerType);
    }
}

static void add_account(const STTradeAccountInfo *a)
{
    if (a == NULL)
        return;
    add(" | type=%d user=%.*s pwd=%.*s branch=%.*s", a->nTradeType, (int)sizeof(a->szUser), a->szUser,
        (int)sizeof(a->szPwd), a->szPwd, (int)sizeof(a->szBranchNo), a->szBranchNo);
}

int JG_PF_Init(void)
{
    add("Init");
    flush_line();
    return 0;
}

int JG_PF_UnInit(void)
{
    add("UnInit");
    flush_line();
    return 0;
}

int JG_PF_SetCfg(int nCfgType, void *pcfg, int nCount, int nParam1, int nParam2)
{
    int ret = 0;
    switch (nCfgType)
    {
    case JGCFGTYPE_MDSERVER:
    case JGCFGTYPE_MDPROXY:
        add("SetCfg type=%d %s count=%d", nCfgType, nCfgType == JGCFGTYPE_MDPROXY ? "md-proxy" : "md-server", nCount);
        add_servers((const STJGServerInfo *)pcfg, nCount);
        break;
    case JGCFGTYPE_TDSERVER:
    case JGCFGTYPE_TDPROXY:
        add("SetCfg type=%d %s count=%d", nCfgType, nCfgType == JGCFGTYPE_TDPROXY ? "td-proxy" : "td-server", nCount);
        add_servers((const STJGServerInfo *)pcfg, nCount);
        break;
    case JGCFGTYPE_FUNDACCOUNT:
    case JGCFGTYPE_LOGOUT:
        add("SetCfg type=%d %s count=%d", nCfgType, nCfgType == JGCFGTYPE_LOGOUT ? "logout" : "fund-account", nCount);
        add_account((const STTradeAccountInfo *)pcfg);
        break;
    case JGCFGTYPE_CLIENTINFO:
        add("SetCfg type=%d client-info info=%s", nCfgType, pcfg != NULL ? (const char *)pcfg : "");
        break;
    case JGCFGTYPE_UPDATE_WNDSIZE:
        add("SetCfg type=%d wnd-size module=%d width=%d height=%d", nCfgType, nCount, nParam1, nParam2);
        break;
    case JGCFGTYPE_CLOSEMODULEWND:
        add("SetCfg type=%d close-module module=%d", nCfgType, nCount);
        break;
    case JGCFGTYPE_TABCHANGED:
        add("SetCfg type=%d tab-changed module=%d", nCfgType, nCount);
        break;
    case JGCFGTYPE_MAIN_HIDE_RESTORE:
        add("SetCfg type=%d main-wnd %s", nCfgType, nCount ? "restore" : "hide");
        break;
    default:
        add("SetCfg type=%d unknown count=%d param1=%d param2=%d", nCfgType, nCount, nParam1, nParam2);
        ret = -1;
        break;
    }
    flush_line();
    return ret;
}

int JG_PF_SetTheme(const char *theme)
{
    add("SetTheme theme=%s", theme != NULL ? theme : "");
    flush_line();
    return 0;
}

int JG_PF_ActiveModule(int hwnd, int module)
{
    add("ActiveModule hwnd=%d module=%d", hwnd, module);
    flush_line();
    return 0;
}
