/*
 * Builds, at run time, a delegate of any void event-handler type that packs the event's arguments
 * into an object array and hands the array and the invoker to one fixed method.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;

namespace Obbera.Modules.AttachedCommandBehavior
{
    public static class EventHandlerGenerator
    {
        public static Delegate CreateDelegate(Type eventHandlerType,
            MethodInfo methodToInvoke,
            object methodInvoker)
        {
            // Every delegate type has an Invoke method whose signature matches the handler, so its
            // return type and parameters describe the event.
            MethodInfo eventHandlerMethod = eventHandlerType.GetMethod("Invoke");
            Type returnType = eventHandlerMethod.ReturnParameter.ParameterType;

            if (returnType != typeof(void))
            {
                throw new ApplicationException("Delegate has a return type. This only supprts event handlers that are void");
            }

            ParameterInfo[] eventHandlerParameters = eventHandlerMethod.GetParameters();
            Type[] eventHandlerParamTypes = new Type[eventHandlerParameters.Length + 1];
            // The dynamic method takes the invoker as argument 0. CreateDelegate below binds it as
            // the target, so the delegate still matches the event signature.
            eventHandlerParamTypes[0] = methodInvoker.GetType();
            for (int i = 0; i < eventHandlerParameters.Length; i++)
            {
                eventHandlerParamTypes[i + 1] = eventHandlerParameters[i].ParameterType;
            }

            // Passing typeof(EventHandlerGenerator) as owner ties the dynamic method to this
            // module.
            DynamicMethod dynamicMethodToInvoke = new DynamicMethod("", null,
                eventHandlerParamTypes, typeof(EventHandlerGenerator));

            ILGenerator ilGenerator = dynamicMethodToInvoke.GetILGenerator();
            LocalBuilder objArray = ilGenerator.DeclareLocal(typeof(object[]));
            // The array has one slot more than the event has parameters, and slot 0 stays null.
            // For (object sender, EventArgs e) it becomes [null, sender, e].
            ilGenerator.Emit(OpCodes.Ldc_I4, eventHandlerParameters.Length + 1);
            ilGenerator.Emit(OpCodes.Newarr, typeof(object));
            ilGenerator.Emit(OpCodes.Stloc, objArray);

            for (int i = 1; i < eventHandlerParameters.Length + 1; i++)
            {
                ilGenerator.Emit(OpCodes.Ldloc, objArray);
                ilGenerator.Emit(OpCodes.Ldc_I4, i);
                ilGenerator.Emit(OpCodes.Ldarg, i);
                ilGenerator.Emit(OpCodes.Stelem_Ref);
            }

            ilGenerator.Emit(OpCodes.Ldloc, objArray);
            // The array and then the invoker are on the stack, so methodToInvoke must accept them
            // in that order as its parameters.
            ilGenerator.Emit(OpCodes.Ldarg_0);

            ilGenerator.EmitCall(OpCodes.Call, methodToInvoke, null);
            // Discards methodToInvoke's result, so that method must return a value for the
            // generated body to be valid.
            ilGenerator.Emit(OpCodes.Pop);
            ilGenerator.Emit(OpCodes.Ret);
            return dynamicMethodToInvoke.CreateDelegate(eventHandlerType, methodInvoker);
        }
    }
}
