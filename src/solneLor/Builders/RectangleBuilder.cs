/*
 * Computes the four ground corners of a box from a centre point, a rotation and its size, then
 * emits five quads through a WallMeshBuilder. The constructor fixes the corners once, the top
 * corners are derived by raising them by the height, and AddShape must be called after UVs is set.
 */
using System;
using solneLor.Interfaces;
using UnityEngine;

namespace solneLor.Builders
{
	public class RectangleBuilder
	{
		private Vector3 _backLeft = new Vector3();
		private Vector3 _backRight = new Vector3();
		private float _height;
		private Vector3 _frontLeft = new Vector3();
		private Vector3 _frontRight = new Vector3();
		private ICuboidUVs _uVs;
		private String _materialName = "Base";

		/// <summary>
		/// Angle is in radians because it goes straight into Mathf.Sin and Mathf.Cos; the footprint
		/// is centred on start, with the length split to front and back and the width split to left
		/// and right.
		/// </summary>
		public RectangleBuilder(Vector3 start, float angle, float length, float width, float height)
		{
			_height = height;

			_frontLeft = start;
			_frontRight = start;
			_backLeft = start;
			_backRight = start;

			// calculate length
			float z = Mathf.Sin(angle) * (length / 2);
			// Example: angle 0, length 4 puts x at 2 and z at 0, so the front corners sit at x 2
			// and the back corners at x -2.
			float x = Mathf.Cos(angle) * (length / 2);

			_frontLeft.x += x;
			_frontLeft.z -= z;

			_frontRight.x += x;
			_frontRight.z -= z;

			_backLeft.x -= x;
			_backLeft.z += z;

			_backRight.x -= x;
			_backRight.z += z;

			// calculate width
			angle += (float) (Math.PI * .5f);

			z = Mathf.Sin(angle) * (width / 2);
			x = Mathf.Cos(angle) * (width / 2);

			_frontLeft.x -= x;
			_frontLeft.z += z;

			_frontRight.x += x;
			_frontRight.z -= z;

			_backLeft.x -= x;
			_backLeft.z += z;

			_backRight.x += x;
			_backRight.z -= z;
		}

		/// <summary>
		/// Write-only; each face's UVs are read from it in AddShape, so it has to be assigned
		/// first.
		/// </summary>
		public ICuboidUVs UVs
		{
			set { _uVs = value; }
		}

		public String MaterialName
		{
			get { return _materialName;}
			set { _materialName = value; }
		}

		/// <summary>
		/// Each top corner is a copy of the ground corner lifted by the height, leaving the stored
		/// corners untouched.
		/// </summary>
		private Vector3 BackLeftTop
		{
			get
			{
				Vector3 top = _backLeft;
				top.y += _height;
				return top;
			}
		}

		private Vector3 BackRightTop
		{
			get
			{
				Vector3 top = _backRight;
				top.y += _height;
				return top;
			}
		}

		private Vector3 FrontLeftTop
		{
			get
			{
				Vector3 top = _frontLeft;
				top.y += _height;
				return top;
			}
		}

		private Vector3 FrontRightTop
		{
			get
			{
				Vector3 top = _frontRight;
				top.y += _height;
				return top;
			}
		}

		/// <summary>
		/// Builds the top and four sides only, so the box has no bottom face; every quad uses the
		/// same material name.
		/// </summary>
		public void AddShape(WallMeshBuilder meshBuilders)
		{
			// top
			meshBuilders.BuildQuad(FrontLeftTop, FrontRightTop, BackLeftTop, BackRightTop,
			                       _uVs.Top, _materialName);

			// front
			meshBuilders.BuildQuad(_frontRight, FrontRightTop, _frontLeft, FrontLeftTop,
			                       _uVs.Front, _materialName);

			// back
			meshBuilders.BuildQuad(_backLeft, BackLeftTop, _backRight, BackRightTop,
			                       _uVs.Back, _materialName);

			// left
			meshBuilders.BuildQuad(_backRight, BackRightTop, _frontRight, FrontRightTop,
			                       _uVs.LeftSide, _materialName);

			// right
			meshBuilders.BuildQuad(_frontLeft, FrontLeftTop, _backLeft, BackLeftTop,
			                       _uVs.RightSide, _materialName);
		}
	}
}
