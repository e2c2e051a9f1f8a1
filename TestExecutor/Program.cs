using System;

static class Program {
    /// <summary>
    /// TestExecutor &lt;script.ets or folder&gt; [-p:profile] [-o:alias=value;...] [-d:line] [-l:logfile]
    /// </summary>
    [STAThread]
    static int Main(string[] args) {
        return new DevExpress.EasyTest.Framework.TestExecutor().Run(args);
    }
}
