/*
 * Two identical enums list four wheel roles: steering, motor, both, or neither.
 */
using System;

[Serializable]
public enum wheelType
{
	Steer,
	SteerAndMotor,
	Motor,
	JustAWheel
};

[Serializable]
public enum wheelTypes
{
	Steer,
	SteerAndMotor,
	Motor,
	JustAWheel
};
