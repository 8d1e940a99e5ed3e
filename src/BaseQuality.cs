using UnityEngine;

public class BaseQuality
{
    private static BaseQuality          instance;
    
    /// <summary>
    /// 当前设备等级
    /// </summary>
    private        DeviceQualityType curDeviceQualityType; 
    
    public static BaseQuality Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BaseQuality();

            }

            return instance;
        }
    }

    public void Init()
    {
        // The tier is decided once here, and the frame rate and quality level below follow from
        // it.
        curDeviceQualityType = GetDeviceQualityType(SystemInfo.deviceModel,SystemInfo.systemMemorySize,SystemInfo.processorFrequency,SystemInfo.operatingSystem);
        
        Debug.Log("curDeviceQualityType : " + curDeviceQualityType);
        if (curDeviceQualityType == DeviceQualityType.High)
        {
            Application.targetFrameRate=60;
            // Quality levels 4 down to 1 index the project's quality settings list, so that list
            // needs at least five entries.
            QualitySettings.SetQualityLevel(4);
        }
        else if (curDeviceQualityType == DeviceQualityType.Middle)
        {
            Application.targetFrameRate=50;
            QualitySettings.SetQualityLevel(3);
        }
        else if (curDeviceQualityType == DeviceQualityType.Medium)
        {
            Application.targetFrameRate=40;
            QualitySettings.SetQualityLevel(2);
        }
        else
        {
            // Worst, and any tier not named above, get 35 fps and level 1.
            Application.targetFrameRate=35;
            QualitySettings.SetQualityLevel(1);
        }
        
    }

    private DeviceQualityType GetDeviceQualityType(string deviceModel,int memorySize,int freQuency,string operatingSystem)
    {
        // Middle stays the result on iOS when the model string has no comma or names neither
        // iPhone nor iPad.
        var qualityType = DeviceQualityType.Middle;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            var split = deviceModel.Split(',');
            if (split.Length >= 2)
            {
                // Starting from "0" keeps int.Parse from failing when the part before the comma
                // has no digits; that case yields 0.
                string secondSplit = "0";
                for (int i = 0; i < split[0].Length; i++)
                {
                    int asc = split[0][i];
                    // 48 to 57 are the character codes of '0' to '9', so only the digits before
                    // the comma are kept, e.g. "iPhone12,1" gives "012", which is 12.
                    if (asc >= 48 && asc <= 57)
                    {
                        secondSplit += split[0][i].ToString();
                    }
                }

                int versionNum = int.Parse(secondSplit);
                Debug.Log("此苹果设备的数字版本为 : " + versionNum);
                if (deviceModel.Contains("iPhone"))
                {
                    if (versionNum <= 3)
                    {
                        qualityType = DeviceQualityType.Worst;
                    }
                    else if (versionNum <= 5)
                    {
                        qualityType = DeviceQualityType.Medium;
                    }
                    else if (versionNum <= 8)
                    {
                        qualityType = DeviceQualityType.Middle;
                    }
                    else
                    {
                        qualityType = DeviceQualityType.High;
                    }
                }
                else if (deviceModel.Contains("iPad"))
                {
                    if (versionNum <= 2)
                    {
                        qualityType = DeviceQualityType.Worst;
                    }
                    else if (versionNum <= 3)
                    {
                        qualityType = DeviceQualityType.Medium;
                    }
                    else if (versionNum <= 5)
                    {
                        qualityType = DeviceQualityType.Middle;
                    }
                    else
                    {
                        qualityType = DeviceQualityType.High;
                    }
                }
            }
        }
        else
        {
            //安卓等平台先通过手机主频机型,内存,操作系统进行一次简易的判断
            DeviceQualityType qualityLevelByFrequency     = GetQualityByFrequencys(freQuency);
            DeviceQualityType deviceQualityTypeByMemorys  = GetQualityByMemorys(memorySize);
            DeviceQualityType deviceQualityByOperatingSystem = GetQualityByOperatingSystem(operatingSystem);
            // With a lower enum value meaning a weaker tier, this takes the weaker of the
            // frequency and memory tiers; the operating system tier is not used here.
            if(qualityLevelByFrequency >= deviceQualityTypeByMemorys)
            {
                qualityType = deviceQualityTypeByMemorys;
            }else
            {
                qualityType = qualityLevelByFrequency;
            }
            
        }

        return qualityType;
    }
    

    private DeviceQualityType GetQualityByFrequencys(int frequency)
    {
        var perforType = DeviceQualityType.Middle;
        // Frequency is compared in MHz, so 1900 means 1.9 GHz; a reported 0 falls into Medium.
        if (frequency <= 1900)
        {
            perforType = DeviceQualityType.Medium;
        }
        else if (frequency <= 2300)
        {
            perforType = DeviceQualityType.Middle;
        }
        else
        {
            perforType = DeviceQualityType.High;
        }
        
        Debug.Log(string.Format("当前主频 : {0}\t\t{1}",frequency,perforType));
    

        return perforType;
    }
    
    private DeviceQualityType GetQualityByMemorys(int memorySize)
    {
        var perforType = DeviceQualityType.Middle;
        // Memory is compared in MB, so 3072 means 3 GB; a device with 3 GB or less is Worst.
        if (memorySize <= 3072)
        {
            perforType = DeviceQualityType.Worst;
        }
        else if (memorySize <= 4096)
        {
            perforType = DeviceQualityType.Medium;
        }
        else if (memorySize <= 6144)
        {
            perforType = DeviceQualityType.Middle;
        }
        else
        {
            perforType = DeviceQualityType.High;
        }
        
        Debug.Log(string.Format("当前内存 : {0}\t\t{1}",memorySize,perforType));
    
        return perforType;
    }
    
    private DeviceQualityType GetQualityByOperatingSystem(string operatingSystem)
    {
        var perforType = DeviceQualityType.High;

        Debug.Log("当前操作系统版本 : " + operatingSystem);
        // Only a string with a '-' is read further; otherwise High is returned at once.
        var split = operatingSystem.Split('-');
        if (split.Length < 2)
        {
            return perforType;
        }

        int versionNum = 0;
        var secondSplit = split[1].Split(' ');
        if (secondSplit.Length != 0)
        {
            // The text after the first '-' must begin with an integer, or int.Parse throws and
            // Init stops.
            versionNum = int.Parse(secondSplit[0]);
        }

        
        if (versionNum <= 23)
        {
            perforType = DeviceQualityType.Medium;
        }
        else if( versionNum <= 25)
        {
            perforType = DeviceQualityType.Middle;
        }else
        {
            perforType = DeviceQualityType.High;
        }
        // Always returns High, whatever tier the version checks above produced.
        return DeviceQualityType.High;
    }
}
