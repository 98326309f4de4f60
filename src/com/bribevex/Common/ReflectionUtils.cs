/*
 * Reflection helpers: New builds an instance through whichever constructor, public or not, fits
 * the given arguments, and logs and returns null on any failure. ProcessMemberWithCustomAttribute
 * walks the target's members and calls a handler once for each matching attribute.
 */
using System;
using System.Reflection;

namespace com.bribevex.Common
{
    /// <summary>
    /// 反射工具：按类型和构造参数创建对象，遍历带指定特性的成员
    /// </summary>
    public static class ReflectionUtils
    {
        private const BindingFlags ConstructorFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private const BindingFlags MemberFlags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// 用与参数匹配的构造函数（公有或非公有）创建对象，失败返回 null
        /// </summary>
        public static object New(Type type, params object[] args)
        {
            if (null == type)
            {
                LogManager.LogError("ReflectionUtils.New type is null");
                return null;
            }

            try
            {
                // A null binder lets the default binder choose the constructor from the argument
                // types; no match and a throwing constructor both end in the catch.
                return Activator.CreateInstance(type, ConstructorFlags, null, args, null);
            }
            catch (Exception e)
            {
                LogManager.LogError("ReflectionUtils.New can't create ", type.FullName, " because of ", e);
                return null;
            }
        }

        /// <summary>
        /// 遍历对象类型上带 TAttribute 特性、且成员种类为 TMemberInfo（如 FieldInfo）的每个成员，
        /// 对每个特性调用 processAction(对象, 成员, 特性)
        /// </summary>
        /// <param name="target">成员所在的对象</param>
        /// <param name="processAction">处理函数</param>
        /// <param name="inherit">查找特性时是否也找继承来的特性</param>
        public static void ProcessMemberWithCustomAttribute<TAttribute, TMemberInfo>(object target, Action<object, TMemberInfo, TAttribute> processAction, bool inherit)
            where TAttribute : Attribute
            where TMemberInfo : MemberInfo
        {
            if (null == target || null == processAction)
            {
                return;
            }

            // Without DeclaredOnly the list includes inherited members, but private members
            // declared on base classes are not returned.
            MemberInfo[] members = target.GetType().GetMembers(MemberFlags);
            for (int i = 0; i < members.Length; ++i)
            {
                // Members of other kinds are skipped; with TMemberInfo as FieldInfo, properties
                // and methods are ignored.
                var member = members[i] as TMemberInfo;
                if (null == member)
                {
                    continue;
                }

                object[] attributes = member.GetCustomAttributes(typeof(TAttribute), inherit);
                for (int j = 0; j < attributes.Length; ++j)
                {
                    // A member with two matching attributes gets two calls; static members are
                    // passed the same target as instance members.
                    processAction(target, member, (TAttribute)attributes[j]);
                }
            }
        }
    }
}
