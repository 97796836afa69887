// Stand-in for the xTend API server (CalroTix_xTendAPIService): the one service class of the stand-in, made at run time.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace xTendServer
{
    /// <summary>
    /// Builds one class that implements every given service contract; each of its methods hands its contract method
    /// and its arguments to <see cref="Operations.Call"/>.
    /// </summary>
    public static class ServiceType
    {
        static readonly List<MethodInfo> methods = new List<MethodInfo>();

        /// <summary>Called by the emitted methods.</summary>
        public static object Invoke(int method, object[] args)
        {
            return Operations.Call(methods[method], args);
        }

        public static Type Build(Type[] contracts)
        {
            var module = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("xTendServerServices"), AssemblyBuilderAccess.Run)
                .DefineDynamicModule("xTendServerServices");
            var type = module.DefineType("xTendServer.xTendAPIService", TypeAttributes.Public | TypeAttributes.Class, typeof(object), contracts);
            type.DefineDefaultConstructor(MethodAttributes.Public);
            var invoke = typeof(ServiceType).GetMethod(nameof(Invoke));
            foreach (var contract in contracts)
            {
                foreach (var method in contract.GetMethods())
                {
                    var parameters = method.GetParameters();
                    var types = Array.ConvertAll(parameters, p => p.ParameterType);
                    var body = type.DefineMethod(contract.Name + "." + method.Name,
                        MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
                        method.ReturnType, types);
                    for (int i = 0; i < parameters.Length; i++)
                        body.DefineParameter(i + 1, ParameterAttributes.None, parameters[i].Name);
                    var il = body.GetILGenerator();
                    il.Emit(OpCodes.Ldc_I4, methods.Count);
                    il.Emit(OpCodes.Ldc_I4, types.Length);
                    il.Emit(OpCodes.Newarr, typeof(object));
                    for (int i = 0; i < types.Length; i++)
                    {
                        il.Emit(OpCodes.Dup);
                        il.Emit(OpCodes.Ldc_I4, i);
                        il.Emit(OpCodes.Ldarg, i + 1);
                        if (types[i].IsValueType)
                            il.Emit(OpCodes.Box, types[i]);
                        il.Emit(OpCodes.Stelem_Ref);
                    }
                    il.Emit(OpCodes.Call, invoke);
                    if (method.ReturnType == typeof(void))
                        il.Emit(OpCodes.Pop);
                    else
                        il.Emit(OpCodes.Unbox_Any, method.ReturnType);
                    il.Emit(OpCodes.Ret);
                    type.DefineMethodOverride(body, method);
                    methods.Add(method);
                }
            }
            return type.CreateType();
        }
    }
}
