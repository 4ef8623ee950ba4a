/*
 * Per-nail result: normal force, shear force and resisting moment, identified by Key.
 */
namespace Quarovan.MacroStability.Data
{
    public class NailOutput
    {
        public int Key { get; set; }

        public double NormalForce { get; set; }

        public double ShearForce { get; set; }

        public double ResistingMoment { get; set; }
    }
}
