/*
 * Stores two server-sent configuration objects, the general config and the startup config, each
 * filled by its own sync method and read through its property. Either property stays null until
 * its sync has run. UserAccount.updateIntroPhase reads config.introPhases, so it needs the general
 * sync first.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class SystemConfig {
    
    private static SystemConfig Instance;
    private BaseSystemConfig systemConfig;
    private BaseConfigStartup _configStartup;

    public SystemConfig (){
    }

    public static SystemConfig GetInstance(){
        if (Instance == null){
            Instance = new SystemConfig();
        }
        return Instance;
    }

    public static void Destroy(){
        Instance = null;
    }

    public void syncSystemConfigWithJSON(JToken jsondata){
        systemConfig = jsondata.ToObject<BaseSystemConfig>();
    }

    public void syncConfigStartupWithJToken(JToken token){
        _configStartup = token.ToObject<BaseConfigStartup>();
    }

    public BaseSystemConfig config{
        get{ return systemConfig; }
    }

    public BaseConfigStartup configStartup{
        get{ return _configStartup; }
    }
}
