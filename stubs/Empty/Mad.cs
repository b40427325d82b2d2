// Stand-in for the Mad namespace of the Mad Level Manager add-on: imported by files that use nothing from it.
namespace Mad { }
