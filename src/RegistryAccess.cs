/*
 * Reads and writes string values under the LocalMachine and CurrentUser registry hives, opening a
 * key inside each method and closing it there, and reporting success as a bool. The write methods
 * open the key writable and create it when it is absent. The read methods open it read-only and
 * pass the result back through a ref string. Exceptions are caught, printed to the console and
 * turned into a false return, so callers learn only success or failure.
 */
using System;
using Microsoft.Win32;

sealed class RegistryAccess
{

    public RegistryAccess()
    {
    }


    /// <summary>
    /// 创建注册表子项
    /// </summary>
    /// <param name="Pass_strSubKey"></param>
    /// <param name="Pass_strSubkeyValue"></param>
    public bool WriteDefaultValue(string Pass_strSubKey, string Pass_strSubkeyValue)
    {
        bool rbol = false;
        try
        {
            // Opening with writable set to true is needed for SetValue, and when the key does not
            // exist OpenSubKey returns null, which sends control to the CreateSubKey branch.
            RegistryKey rkey = Registry.LocalMachine.OpenSubKey(Pass_strSubKey, true);

            if(rkey==null)
            {
                rkey = Registry.LocalMachine.CreateSubKey(Pass_strSubKey);
                rkey.SetValue(Pass_strSubKey, Pass_strSubkeyValue.ToString());
                rbol = true;
            }
            else
            {
                rkey.SetValue(Pass_strSubKey, Pass_strSubkeyValue.ToString());
                rbol = true;
            }


            rkey.Close();

        }
        catch (Exception ex)
        {
            rbol = false;
            Console.WriteLine(ex.ToString());
        }
        return rbol;
    }


    /// <summary>
    /// 创建注册表子项
    /// </summary>
    /// <param name="Pass_strSubKey"></param>
    /// <param name="Pass_strSubkeyName"></param>
    /// <param name="Pass_strSubkeyValue"></param>
    public bool WriteNamedValue(string Pass_strSubKey, string Pass_strSubkeyName, string Pass_strSubkeyValue)
    {
        bool rbol = false;
        try
        {
            RegistryKey rkey = Registry.LocalMachine.OpenSubKey(Pass_strSubKey, true);

            if (rkey == null)
            {
                rkey = Registry.LocalMachine.CreateSubKey(Pass_strSubKey);
                rkey.SetValue(Pass_strSubkeyName, Pass_strSubkeyValue.ToString());
                rbol = true;
            }
            else
            {
                rkey.SetValue(Pass_strSubkeyName, Pass_strSubkeyValue.ToString());
                rbol = true;
            }

            rkey.Close();

        }
        catch (Exception ex)
        {
            rbol = false;
            Console.WriteLine(ex.ToString());
        }
        return rbol;
    }


    /// <summary>
    /// 获取注册表中的值
    /// </summary>
    /// <param name="Pass_strSubKey"></param>
    /// <param name="Pass_strSubkeyName"></param>
    /// <param name="Pass_strSubkeyValue"></param>
    public bool ReadNamedValue(string Pass_strSubKey, string Pass_strSubkeyName, ref string Pass_strSubkeyValue)
    {
        bool rbol = false;
        try
        {
            // The read opens the key read-only, so it needs no write rights.
            RegistryKey rkey = Registry.LocalMachine.OpenSubKey(Pass_strSubKey);

            if (rkey == null)
            {
                rbol = false;
            }
            else
            {
                object robj = rkey.GetValue(Pass_strSubkeyName);
                // If the named value does not exist, GetValue returns null and ToString throws
                // inside the try, so the method returns false and the ref argument keeps its old
                // content.
                Pass_strSubkeyValue = robj.ToString();

                rbol = true;

            }

            rkey.Close();

        }
        catch (Exception ex)
        {
            rbol = false;
            Console.WriteLine(ex.ToString());
        }
        return rbol;
    }


    /// <summary>
    /// 获取注册表中的值
    /// </summary>
    /// <param name="Pass_strSubKey"></param>
    /// <param name="Pass_strValue"></param>
    public bool ReadCurrentUserValue(string Pass_strSubKey, ref string Pass_strValue)
    {
        bool rb = false;
        try
        {
            RegistryKey st_rkey = Registry.CurrentUser.OpenSubKey(Pass_strSubKey);

            if (st_rkey == null)
            {
                rb =  false;
            }
            else
            {
                // The cast accepts only string data, so a value of another registry type throws
                // InvalidCastException and gives false. A missing value leaves null in the ref
                // argument yet still returns true.
                Pass_strValue=(string)st_rkey.GetValue(Pass_strSubKey);

                rb = true;

            }

            st_rkey.Close();

        }
        catch (Exception ex)
        {
            rb = false;
            Console.WriteLine(ex.ToString());
        }
        return rb; 
    }

    /// <summary>
    /// 获取注册表中的值
    /// </summary>
    /// <param name="Pass_strSubKey"></param>
    /// <param name="Pass_strValue"></param>
    public bool ReadLocalMachineValue(string Pass_strSubKey, ref string Pass_strValue)
    {
        bool rb = false;
        try
        {
            RegistryKey st_rkey = Registry.LocalMachine.OpenSubKey(Pass_strSubKey);

            if (st_rkey == null)
            {
                rb = false;
            }
            else
            {
                // Reads the value named after the subkey path, the same name WriteDefaultValue
                // writes under, with the same string-cast behaviour as ReadCurrentUserValue.
                Pass_strValue = (string)st_rkey.GetValue(Pass_strSubKey);

                rb = true;

            }

            st_rkey.Close();

        }
        catch (Exception ex)
        {
            rb = false;
            Console.WriteLine(ex.ToString());
        }
        return rb;
    }
}
