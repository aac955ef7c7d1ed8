/*
 * Scans every public type in the assembly that defines BindPrefabV and registers each type with
 * BindUtil.BindView under the Path of every BindPrefabV attribute found, including inherited ones.
 */
using System;
using System.Reflection;

/// <summary>
/// 用于初始化程序集内所有类的自定义特性
/// </summary>
public class InitCustomAttributes
{
    public void Init()
    {
        var assembly = Assembly.GetAssembly(typeof(BindPrefabV));
        foreach (var item in assembly.GetExportedTypes())
        {
            Attribute[] arrAttr = Attribute.GetCustomAttributes(item, true);
            foreach (var t in arrAttr)
            {
                if (t is BindPrefabV)
                {
                    BindUtil.BindView((t as BindPrefabV).Path, item);
                }
            }
        }
    }
}
