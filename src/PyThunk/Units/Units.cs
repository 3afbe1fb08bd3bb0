/*
 * Unit-choice enums whose values count from 0 within each enum, so shared names differ by type.
 * For example, MicroNM is 2 in CreepUnits but 0 in TorqueUnits, and MM is 2 in DisplacementUnits
 * but 0 in GapUnits. A numeric cast between these enums therefore does not keep the name.
 */
namespace CalroVex.Utils.PyThunk.Units
{
    #region Enumerations

    public enum AngleUnits
    {
        Rad,
        Degrees
    }

    public enum AngularVelocityUnits
    {
        RadPerSec,
        ReciprocalSec,
        RevPerSec
    }

    public enum CreepUnits
    {
        Pa,
        DynCm2,
        MicroNM,
        DynCm,
        GmCm,
        NM
    }

    public enum DisplStressUnits
    {
        Pa,
        DynCm2,
        N,
        Gmf,
        Dyne
    }

    public enum DisplacementUnits
    {
        Strain,
        Percent,
        MM,
        Microns,
        Rad
    }

    public enum ForceUnits
    {
        N,
        Gmf,
        Dyne
    }

    public enum FrequencyUnits
    {
        RadPerS,
        Hz
    }

    public enum GapUnits
    {
        MM,
        Microns
    }

    public enum GeneralUnits
    {
        SI,
        cgs
    }

    public enum StrainUnits
    {
        Strain,
        Percent
    }

    public enum TemperatureUnits
    {
        DegC,
        Kelvin,
        DegF,
        DegR
    }

    public enum TimeUnits
    {
        Sec,
        Min
    }

    public enum TorqueUnits
    {
        MicroNM,
        DynCm,
        GmCm,
        NM
    }

    #endregion
}
