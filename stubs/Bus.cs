// Stand-in for the loading program's CommLayer, CommLayerInterface, NetworkLayout and DeviceLayerInterface
// libraries, and for the devices: MemoryBankBus keeps each node's memory banks as byte arrays.
using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

namespace CommLayer
{
    /// <summary>
    /// The bus that reaches the devices' memory banks
    /// </summary>
    public interface ICommunicationManager
    {
        CommunicationMessage ReadMemoryBank(NetworkNode node, ushort bank, int offset, int length);
        void WriteMemoryBank(NetworkNode node, ushort bank, int offset, byte[] data);
        void UnlockMemoryBank(NetworkNode node, ushort bank);
        void LockMemoryBank(NetworkNode node, ushort bank);
    }

    /// <summary>
    /// Stand-in bus: memory banks per node, set by its user; each bank is locked until unlocked
    /// </summary>
    public class MemoryBankBus : ICommunicationManager
    {
        private readonly Dictionary<(NetworkNode, ushort), byte[]> banks = new Dictionary<(NetworkNode, ushort), byte[]>();
        private readonly HashSet<(NetworkNode, ushort)> unlocked = new HashSet<(NetworkNode, ushort)>();

        public void SetMemoryBank(NetworkNode node, ushort bank, byte[] data)
        {
            this.banks[(node, bank)] = data;
        }

        public byte[] GetMemoryBank(NetworkNode node, ushort bank)
        {
            return this.banks[(node, bank)];
        }

        public bool IsLocked(NetworkNode node, ushort bank)
        {
            return !this.unlocked.Contains((node, bank));
        }

        public CommunicationMessage ReadMemoryBank(NetworkNode node, ushort bank, int offset, int length)
        {
            // AsSpan refuses a range past the bank's end.
            return new CommunicationMessage { Data = this.GetMemoryBank(node, bank).AsSpan(offset, length).ToArray() };
        }

        public void WriteMemoryBank(NetworkNode node, ushort bank, int offset, byte[] data)
        {
            if (this.IsLocked(node, bank))
                throw new InvalidOperationException("Memory bank " + bank + " is locked.");
            data.CopyTo(this.GetMemoryBank(node, bank).AsSpan(offset));
        }

        public void UnlockMemoryBank(NetworkNode node, ushort bank)
        {
            this.unlocked.Add((node, bank));
        }

        public void LockMemoryBank(NetworkNode node, ushort bank)
        {
            this.unlocked.Remove((node, bank));
        }
    }
}

namespace CommLayerInterface
{
    /// <summary>
    /// A reply from a device
    /// </summary>
    public class CommunicationMessage
    {
        public byte[] Data { get; set; }
    }

    public enum ReadWriteStatus
    {
        Successful,
        WriteSuccessful
    }
}

namespace NetworkLayout
{
    /// <summary>
    /// A device on the bus
    /// </summary>
    public class NetworkNode
    {
    }
}

namespace DeviceLayerInterface
{
    /// <summary>
    /// The properties a device reports; this feature reads none
    /// </summary>
    public interface IDeviceProperties
    {
    }
}
