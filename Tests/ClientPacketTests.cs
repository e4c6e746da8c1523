/*
 * Every client packet, filled with sample values, is written, read back by its id into the same
 * class with nothing left over, and written again to the same bytes.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Xunit;

public class ClientPacketTests
{
    [Fact]
    public void EveryClientPacketRoundTripsUnderItsOwnId()
    {
        foreach (Type type in typeof(Packet).Assembly.GetTypes().Where(t => t.Namespace == "ClientPackets" && typeof(Packet).IsAssignableFrom(t)))
        {
            var packet = (Packet)Activator.CreateInstance(type);
            int n = 0;
            foreach (FieldInfo field in type.GetFields())
                field.SetValue(packet, Sample(field.FieldType, ++n));
            foreach (PropertyInfo property in type.GetProperties().Where(p => p.CanWrite))
                property.SetValue(packet, Sample(property.PropertyType, ++n));

            byte[] bytes = packet.GetPacketBytes();
            Packet read = Packet.Receive(bytes, false, out byte[] extra);
            Assert.IsType(type, read); // another class with the same id would take its place
            Assert.Empty(extra);
            Assert.Equal(bytes, read.GetPacketBytes());
        }
    }

    private static object Sample(Type type, int n)
    {
        if (type == typeof(string)) return "s" + n;
        if (type == typeof(bool)) return true;
        if (type == typeof(Guid)) return Guid.NewGuid();
        if (type.IsEnum) return Enum.ToObject(type, 1);
        if (type.IsPrimitive) return Convert.ChangeType(n, type);
        if (type.IsArray) return new byte[] { (byte)n };
        object value = Activator.CreateInstance(type);
        if (value is IList list) list.Add(Convert.ChangeType(n, type.GetGenericArguments()[0]));
        return value;
    }
}
