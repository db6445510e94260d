// Counts of resources that TweenUIResources.tweenBase flies: PARTICLE_TO_UI flies the one object it was set with.
public static class ParticleTypeUI
{
    public const int PARTICLE_TO_UI = 1;
}
