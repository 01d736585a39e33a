// Stand-in for the weaver of the package ReactiveUI.Fody (not served here): a Fody in-solution weaver.
// For each [ReactiveUI.Fody.Helpers.Reactive] auto-property of a class that is a ReactiveUI
// IReactiveObject (e.g. derives from ReactiveObject), the setter body becomes
//     this.RaiseAndSetIfChanged(ref <Name>k__BackingField, value, "Name");
// so bindings and WhenAnyValue see the change. Anything else is left as it is.
using System.Collections.Generic;
using System.Linq;
using Fody;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Mono.Cecil.Rocks;

public class ModuleWeaver : BaseModuleWeaver
{
    const string ReactiveAttributeName = "ReactiveUI.Fody.Helpers.ReactiveAttribute";
    const string ReactiveObjectInterfaceName = "ReactiveUI.IReactiveObject";
    const string CompilerGeneratedName = "System.Runtime.CompilerServices.CompilerGeneratedAttribute";

    public override IEnumerable<string> GetAssembliesForScanning()
    {
        yield return "netstandard";
        yield return "mscorlib";
        yield return "ReactiveUI";
    }

    public override void Execute()
    {
        MethodDefinition raiseAndSet = null;
        foreach (var type in ModuleDefinition.GetTypes().Where(t => t.IsClass && !t.IsInterface))
        {
            foreach (var property in type.Properties.Where(HasReactiveAttribute))
            {
                var where = $"{type.FullName}.{property.Name}";
                if (!IsReactiveObject(type))
                {
                    WriteDebug($"[Reactive] {where}: the class is no ReactiveUI IReactiveObject; left as it is.");
                    continue;
                }
                var setter = property.SetMethod;
                var backingField = setter == null || setter.IsStatic ? null : AutoBackingField(setter);
                if (backingField == null)
                {
                    WriteDebug($"[Reactive] {where}: not an instance auto-property with a setter; left as it is.");
                    continue;
                }
                raiseAndSet = raiseAndSet ?? FindRaiseAndSetIfChanged();
                WeaveSetter(type, property, setter, backingField, raiseAndSet);
                WriteDebug($"[Reactive] {where}: setter woven.");
            }
        }
    }

    static bool HasReactiveAttribute(PropertyDefinition property) =>
        property.CustomAttributes.Any(a => a.AttributeType.FullName == ReactiveAttributeName);

    static bool IsCompilerGenerated(ICustomAttributeProvider member) =>
        member.CustomAttributes.Any(a => a.AttributeType.FullName == CompilerGeneratedName);

    // The class, or one of its bases, implements ReactiveUI.IReactiveObject (ReactiveObject does).
    static bool IsReactiveObject(TypeDefinition type)
    {
        for (var current = type; current != null; current = current.BaseType?.Resolve())
        {
            if (current.Interfaces.Any(i => i.InterfaceType.FullName == ReactiveObjectInterfaceName))
                return true;
        }
        return false;
    }

    // An auto-property's setter is compiler generated and stores 'value' in a compiler generated field.
    static FieldDefinition AutoBackingField(MethodDefinition setter)
    {
        if (!setter.HasBody || !IsCompilerGenerated(setter))
            return null;
        var store = setter.Body.Instructions.Where(i => i.OpCode == OpCodes.Stfld).ToList();
        if (store.Count != 1)
            return null;
        var field = ((FieldReference)store[0].Operand).Resolve();
        return field != null && field.DeclaringType == setter.DeclaringType && IsCompilerGenerated(field) ? field : null;
    }

    // IReactiveObjectExtensions.RaiseAndSetIfChanged<TObj, TRet>(this TObj, ref TRet, TRet, string), from the
    // ReactiveUI assembly that the woven module references.
    MethodDefinition FindRaiseAndSetIfChanged()
    {
        var extensions = FindTypeDefinition("ReactiveUI.IReactiveObjectExtensions");
        var method = extensions.Methods.SingleOrDefault(m =>
            m.Name == "RaiseAndSetIfChanged" && m.GenericParameters.Count == 2 && m.Parameters.Count == 4);
        if (method == null)
            throw new WeavingException("ReactiveUI.IReactiveObjectExtensions.RaiseAndSetIfChanged<TObj,TRet> was not found.");
        return method;
    }

    void WeaveSetter(TypeDefinition type, PropertyDefinition property, MethodDefinition setter,
        FieldDefinition backingField, MethodDefinition raiseAndSet)
    {
        // Inside a generic class, 'this' and the field are those of Type<T...> instantiated with its own parameters.
        TypeReference self = type;
        FieldReference field = backingField;
        if (type.HasGenericParameters)
        {
            self = type.MakeGenericInstanceType(type.GenericParameters.ToArray());
            field = new FieldReference(backingField.Name, backingField.FieldType, self);
        }
        var call = new GenericInstanceMethod(ModuleDefinition.ImportReference(raiseAndSet));
        call.GenericArguments.Add(self);
        call.GenericArguments.Add(property.PropertyType);

        var body = setter.Body;
        body.Instructions.Clear();
        body.ExceptionHandlers.Clear();
        body.Variables.Clear();
        setter.DebugInformation.SequencePoints.Clear();
        var il = body.GetILProcessor();
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldarg_0);
        il.Emit(OpCodes.Ldflda, field);
        il.Emit(OpCodes.Ldarg_1);
        il.Emit(OpCodes.Ldstr, property.Name);
        il.Emit(OpCodes.Call, ModuleDefinition.ImportReference(call));
        il.Emit(OpCodes.Pop);
        il.Emit(OpCodes.Ret);
    }
}
