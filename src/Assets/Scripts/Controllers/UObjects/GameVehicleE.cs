namespace Assets.Scripts.Controllers.UObjects
{
    /// <summary>The vehicle prefabs under Resources/Vehicles that the triggers drive in.</summary>
    public enum GameVehicleE
    {
        car_7,
        car_8,
        car_10,
        cadillac_1,
        ass_1,
        insect_car,
        black_hummer,
        red_hummer,
        violet_hummer,
        black_limo,
        white_limo,
        police_1,
        police_2,
        police_4,
        fireTruck_1,
        CopterAmbulance1
    }
}
