using System;
using System.IO;
using com.quavanex.catjsystem;
using com.quavanex.catjsystem.catjsyenv;

static class Helper
{
    public static CATSession NewSession()
    {
        CATEnvironment env = new CATEnvironment();
        env.setValue("CATInstallPath", AppContext.BaseDirectory);
        return new CATSession(Guid.NewGuid().ToString(), env);
    }
}
