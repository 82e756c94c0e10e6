/// <summary>
/// Speed-reporting mover driven by brake, accelerate, stop and release calls.
/// </summary>
public interface IMover
{
    void Brake(float multiplier = 1);

    void Accelerate(float multiplier = 1);

    void Stop(float multiplier = 1);

    void Release();

    float Speed { get; }

    LineMovementState State { get; set; }
}
