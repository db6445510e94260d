// One particle of a hero's hit, projectile, skill or teleport (ParticleHeroesFactory); id NO_PARTICLE is none.
public struct ParticleStruct
{
    public ParticleIds id;
    public PUseMode use_mode;
    public PPosition position;
    public PActivation activation;
    public bool shake_camera;

    public ParticleStruct(ParticleIds id, PUseMode use_mode, PPosition position, PActivation activation, bool shake_camera)
    {
        this.id = id;
        this.use_mode = use_mode;
        this.position = position;
        this.activation = activation;
        this.shake_camera = shake_camera;
    }

    // a projectile: it flies to the target and reports the hit when it reaches it
    public ParticleStruct(ParticleIds id, PUseMode use_mode)
        : this(id, use_mode, PPosition.HERO_TARGET, PActivation.ON_COLLISION, false)
    {
    }
}
