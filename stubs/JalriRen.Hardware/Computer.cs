/*
 * Stand-in for the outside sensor library (a Computer/IHardware/ISensor API) that no registry
 * serves. It holds only the members CydaTro's JalriRen reader uses, and reads this Linux machine
 * for real (see LinuxHardware.cs). Open finds the hardware; each enabled group then appears in
 * Hardware, and Update on a node refreshes its sensors. No graphics card is reported.
 */
using System.Collections.Generic;

namespace JalriRen.Hardware
{
    public enum HardwareType
    {
        Mainboard,
        CPU,
        RAM,
        GpuNvidia,
        GpuAti,
        HDD
    }

    public enum SensorType
    {
        Clock,
        Temperature,
        Load,
        Fan
    }

    public interface IVisitor
    {
        void VisitComputer(IComputer computer);
        void VisitHardware(IHardware hardware);
        void VisitSensor(ISensor sensor);
        void VisitParameter(IParameter parameter);
    }

    public interface IParameter
    {
    }

    public interface IComputer
    {
        void Traverse(IVisitor visitor);
    }

    public interface IHardware
    {
        string Name { get; }
        HardwareType HardwareType { get; }
        IHardware[] SubHardware { get; }
        ISensor[] Sensors { get; }
        void Update();
        void Accept(IVisitor visitor);
    }

    public interface ISensor
    {
        IHardware Hardware { get; }
        string Name { get; }
        SensorType SensorType { get; }
        /// <summary>
        /// Null until a reading has been taken.
        /// </summary>
        float? Value { get; }
    }

    public class Computer : IComputer
    {
        private IHardware _cpu;
        private IHardware _ram;
        private IHardware _mainboard;
        private List<IHardware> _disks = new List<IHardware>();

        public bool CPUEnabled { get; set; }
        public bool GPUEnabled { get; set; }
        public bool RAMEnabled { get; set; }
        public bool HDDEnabled { get; set; }
        public bool MainboardEnabled { get; set; }
        public bool FanControllerEnabled { get; set; }

        /// <summary>
        /// The enabled groups found by Open; empty before Open and after Close.
        /// </summary>
        public IHardware[] Hardware
        {
            get
            {
                List<IHardware> list = new List<IHardware>();
                if (CPUEnabled && _cpu != null)
                {
                    list.Add(_cpu);
                }
                if (RAMEnabled && _ram != null)
                {
                    list.Add(_ram);
                }
                if (HDDEnabled)
                {
                    list.AddRange(_disks);
                }
                if (MainboardEnabled && _mainboard != null)
                {
                    list.Add(_mainboard);
                }
                return list.ToArray();
            }
        }

        public void Open()
        {
            _cpu = new Cpu();
            _ram = new Memory();
            _disks = Disk.FindAll();
            _mainboard = new Mainboard();
        }

        public void Close()
        {
            _cpu = null;
            _ram = null;
            _mainboard = null;
            _disks = new List<IHardware>();
        }

        public void Accept(IVisitor visitor)
        {
            visitor.VisitComputer(this);
        }

        public void Traverse(IVisitor visitor)
        {
            foreach (IHardware hardware in Hardware)
            {
                hardware.Accept(visitor);
            }
        }
    }
}
